/*
 * Holds a set of on/off lights that buttons toggle. When every light is on, it marks itself
 * solved, sets the linked animators and plays its sound.
 */
using UnityEngine;


public class PuzAMain : MonoBehaviour
{
    public bool solved;
    public bool[] startPoints;
    public bool[] points;
    public SpriteRenderer[] spRens;
    public Sprite sprLightOff;
    public Sprite sprLightOn;
    public AudioSource sor;
    public Animator animMain;
    public Animator animReductor;
    public Animator animElev;
    public void OnEnable()
    {
        Restart();
        sor.Stop();
    }
    /// <summary>
    /// Copies startPoints into points, so startPoints must be at least as long as points.
    /// </summary>
    public void Restart()
    {
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = startPoints[i];
        }
        SetLightsSprites();
        solved = false;
        animMain.SetBool("solved", false);
        animReductor.SetBool("on", false);
        animElev.SetBool("move", false);
    }

    public void SetLightsSprites()
    {
        for (int i = 0; i < points.Length; i++)
        {
            if (points[i])
            {
                spRens[i].sprite = sprLightOn;
            }
            else
            {
                spRens[i].sprite = sprLightOff;
            }
        }
    }

    /// <summary>
    /// A null argument resets the puzzle. Otherwise each true entry flips the light at the same
    /// index: points [on, off, on] with vars [false, true, true] become [on, on, off]. vars must
    /// not be longer than points.
    /// </summary>
    public void Action(bool[] vars)
    {
        if (vars == null)
        {
            Debug.Log("resart");
            Restart();
            return;
        }
        for (int i = 0; i < vars.Length; i++)
        {
            if (vars[i])
            {
                points[i]=!points[i];
            }
        }
        SetLightsSprites();
        CheckPuzzle();
    }

    /// <summary>
    /// Returns at the first light that is off, so only an all-on state solves.
    /// </summary>
    public void CheckPuzzle()
    {
        for (int i = 0; i < points.Length; i++)
        {
            if (!points[i])
            {
                return;
            }
        }
        solved = true;
        animMain.SetBool("solved", true);
        animReductor.SetBool("on", true);
        animElev.SetBool("move", true);
        sor.Play();
    }
}
