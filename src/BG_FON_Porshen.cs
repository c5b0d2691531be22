/*
 * Moves porsh back and forth between limUp and limDown while on is true, switching speed, audio
 * pitch and the particle system at each end of the stroke. Update moves porsh toward curTarget and
 * calls ChangeDir once it is within 0.01. The private up flag records which way the new stroke
 * runs.
 */
using UnityEngine;

public class BG_FON_Porshen : MonoBehaviour
{
    public Transform porsh;
    public Transform limUp;
    public Transform limDown;
    public Transform curTarget;
    public AudioSource sor;
    public AudioClip sndPshsh;
    public ParticleSystem ps;
    public bool on;
    public bool psToUp;
    /// <summary>
    /// up starts false while OnEnable aims at limUp. The first arrival at limUp therefore runs the
    /// else branch of ChangeDir, which aims at limUp again, and the next frame turns porsh
    /// downward.
    /// </summary>
    bool up;
    //
    public float speed;
    public float speedUp;
    public float speedDown;
    public float pitchUp;
    public float pitchDown;
    //
    public void OnEnable()
    {
        curTarget = limUp;
        if (on)
        {
            sor.Play();
        }
    }
    //
    void ChangeDir()
    {
        if (up)
        {
            curTarget = limDown;
            speed = speedDown;
            // psToUp chooses the stroke that shows particles: false plays them on the way down,
            // true on the way up. sndPshsh plays only when a downstroke starts.
            if (!psToUp)
            {
                if (ps != null)
                {
                    ps.Play();
                }
            }
            else
            {
                if (ps != null)
                {
                    ps.Stop();
                }
            }
            sor.pitch = pitchDown;
            if (sndPshsh != null)
            {
                sor.PlayOneShot(sndPshsh);
            }
        }
        else
        {
            curTarget = limUp;
            speed = speedUp;
            if (!psToUp)
            {
                if (ps != null)
                {
                    ps.Stop();
                }
            }
            else
            {
                if (ps != null)
                {
                    ps.Play();
                }
            }
            sor.pitch = pitchUp;
        }
        up = !up;
    }
    //
    private void Update()
    {
        if (on)
        {
            if (Vector3.Distance(porsh.position, curTarget.position) <= 0.01f)
            {
                ChangeDir();
            }
            else
            {
                porsh.position = Vector3.MoveTowards(porsh.position, curTarget.position, speed * Time.deltaTime);
            }
        }
    }
}
