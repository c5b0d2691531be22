/*
 * Acts as a trigger zone between two level areas, each with its own camera settings. OnEnable
 * hides the child sprite and, where marker transforms are set, derives the vertical camera limits
 * from their y positions. On entry by the hero or a "helic" object, it can raise the saved
 * progress, fade to black, change the hint and advance the active level stages. The hero also gets
 * the camera settings for the side it entered from. On exit, the helic gets only the side's
 * limits. The hero gets a fade to white, swapped object sets and the full settings for the side it
 * left toward.
 */
using UnityEngine;

public class Translator : MonoBehaviour
{
    public bool notsave;
    public int savenum;
    public int skin_hero;
    [Tooltip("Есть ли FadeToBlack при входе в тр-р и FadeToWhite при выходе ")]
    public bool blackened;
    [Tooltip("Меняем ли фар на нир и наоборот (дистанция камеры)")]
    public bool changeCamDist, leftFar, rightFar;
    [Tooltip("Меняем ли подсказку в облаке")]
    public bool notchangeHintSprite;
    public int numOfHintSprite;
    public float tmrHintSet;
    [Tooltip("Записываем стэйдж или нет")]
    public bool recordstate;
    public int numOfStage;

    public GameObject[] visToInvis, inVisToVis;
    public GameObject hero;
    public CameraNovem cam;
    public MainScriptUI scrMainUI;

    [Header("LEFT NEAR")]
    public float l_NEAR = -30;
    public float l_Up_NEAR = 10000;
    [Header("LEFT FAR")]
    public float l_FAR = -50;
    public float l_Down_NEAR;
    public float l_Down_FAR ;
    public float l_Up_FAR=10000;
    [Header("LEFT SIDECOMMON")]
    public float l_LEFTLIM;
    public float l_RIGHTLIM;
    [Header("RIGHT NEAR")]
    public float r_NEAR = -30;
    public float r_Up_NEAR = 10000;
    [Header("RIGHT FAR")]
    public float r_FAR = -50;
    public float r_Down_NEAR;
    public float r_Down_FAR;
    public float r_Up_FAR = 1000;
    [Header("RIGHT SIDECOMMON")]
    public float r_LEFTLIM;
    public float r_RIGHTLIM = 10000;

    public SpriteRenderer spr;

    public Transform _LeftUP, _LeftDown, _RightUp, _RightDown;

    private void OnEnable()
    {
        // GetComponentInChildren also searches this object, so a sprite here or in a child is
        // hidden at runtime.
        spr = transform.GetComponentInChildren<SpriteRenderer>();
        spr.enabled = false;
        if (_RightDown != null)
        {
            // The marker's y becomes the far limit, and the near limit is derived from it. An
            // unset marker leaves that side's inspector values in use.
            r_Down_FAR = _RightDown.position.y;
            // The near limit moves outward by the near/far gap times 0.575, e.g. r_FAR -50 and
            // r_NEAR -30 put r_Down_NEAR 11.5 below the marker.
            r_Down_NEAR =  _RightDown.position.y - (-r_FAR + r_NEAR) * 0.575f;
        }
        if (_LeftDown != null)
        {
            l_Down_FAR = _LeftDown.position.y;
            l_Down_NEAR = _LeftDown.position.y - (-l_FAR + l_NEAR) * 0.575f;
        }
        if (_RightUp != null)
        {
            r_Up_FAR = _RightUp.position.y;
            // Upper limits mirror the lower ones with the sign flipped, so the near limit sits
            // above the marker by the same gap.
            r_Up_NEAR = _RightUp.position.y + (-r_FAR + r_NEAR) * 0.575f;
        }
        if (_LeftUP != null)
        {
            l_Up_FAR = _LeftUP.position.y;
            l_Up_NEAR = _LeftUP.position.y + (-l_FAR + l_NEAR) * 0.575f;
        }
    }

    public void Start()
    {
        // Falls back to the singletons when the inspector fields are empty; OnTriggerEnter2D needs
        // both.
        if(hero==null)
        {
            hero = Hero.instance.gameObject;
        }
        if(cam == null)
        {
            cam = CameraNovem.init;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // The hero and the helic both run the save, hint and stage steps; only the hero changes
        // the camera below.
        if (collision.gameObject == hero || collision.gameObject.CompareTag("helic"))
        {
            if (collision.gameObject.CompareTag("helic"))
            {
                // Reparenting the helic under stage numOfStage makes it activate and deactivate
                // along with that stage.
                collision.transform.SetParent(scrMainUI.levelStages[numOfStage].transform);
            }
            // Progress only goes up. For example, stored 3 with savenum 5 becomes 5, while savenum
            // 2 leaves 3. A missing key reads as 0.
            if (!notsave && savenum > PlayerPrefs.GetInt("saves"))
            {
                PlayerPrefs.SetInt("saves", savenum);
            }
            if (blackened)
            {
                cam.FadeToBlack(false, 0);
            }
            // The hint is only touched when it differs, so re-entering does not restart a running
            // hint timer.
            if (!notchangeHintSprite && (Hero.instHint.numOfHint != numOfHintSprite))
            {
                Hero.instHint.numOfHint = numOfHintSprite;
                // A positive tmrHintSet starts a timed hint; zero or less shows the picture at
                // once.
                if (tmrHintSet > 0)
                {
                    Hero.instance.tmrHintON = true;
                    Hero.instance.timerOFHINT = tmrHintSet;
                    Hero.instHint.SetHintCounting();
                }
                else
                {
                    Hero.instHint.SetHintPicture();
                }
            }
            if (recordstate)
            {
                scrMainUI.stage = numOfStage;
                // This keeps the current and previous stages loaded. With 5 stages, numOfStage 3
                // activates stage 4 and deactivates stage 1. numOfStage 4 activates nothing and
                // deactivates stage 2, and numOfStage 0 or 1 deactivates nothing.
                if (numOfStage != scrMainUI.levelStages.Length)
                {
                    if (numOfStage < scrMainUI.levelStages.Length - 1)
                    {
                        scrMainUI.levelStages[numOfStage + 1].SetActive(true);
                    }
                    if (numOfStage > 1)
                    {
                        scrMainUI.levelStages[numOfStage - 2].SetActive(false);
                    }
                }
            }
        }
        if (collision.gameObject == hero)
        {
            // The side is judged by x at the moment of contact, and an equal x counts as right.
            // The exit test uses the same split.
            if (hero.transform.position.x >= transform.position.x)
            {
                cam.SetCameraParameters(r_NEAR, r_FAR, r_Down_NEAR, r_Down_FAR, r_Up_NEAR, r_Up_FAR, r_LEFTLIM, r_RIGHTLIM);
            }
            else
            {
                cam.SetCameraParameters(l_NEAR, l_FAR, l_Down_NEAR, l_Down_FAR, l_Up_NEAR, l_Up_FAR, l_LEFTLIM, l_RIGHTLIM);
            }
        }
    }
    /// <summary>
    /// Applies the right-side settings and forces farAway true before ActivateNewSettings reads
    /// them.
    /// </summary>
    public void SetCamValue()
    {
        cam.SetCameraParameters(r_NEAR, r_FAR, r_Down_NEAR, r_Down_FAR, r_Up_NEAR, r_Up_FAR, r_LEFTLIM, r_RIGHTLIM);
        cam.farAway = true;
        cam.ActivateNewSettings();
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        // The helic gets only the vertical and horizontal limits, not the near and far distances,
        // for the side it moved toward.
        if (collision.gameObject.CompareTag("helic"))
        {
            if(collision.gameObject.transform.position.x < transform.position.x)
            {
                cam.SetParametresTraktorHelicLimitter(l_Down_NEAR, l_Down_FAR, l_Up_NEAR,l_Up_FAR, l_LEFTLIM, l_RIGHTLIM);

            }
            else
            {
                cam.SetParametresTraktorHelicLimitter(r_Down_NEAR, r_Down_FAR, r_Up_NEAR, r_Up_FAR, r_LEFTLIM, r_RIGHTLIM);
            }
        }
        if (collision.gameObject == hero)
        {
            if (blackened)
            {
                cam.FadeToWhite();
            }
            // Leaving to the left turns visToInvis on and inVisToVis off; leaving to the right
            // does the reverse.
            if (hero.transform.position.x < transform.position.x)
            {
                foreach (var g in visToInvis)
                {
                    g.SetActive(true);
                }
                foreach (var c in inVisToVis)
                {
                    c.SetActive(false);
                }
                cam.SetCameraParameters(l_NEAR, l_FAR, l_Down_NEAR, l_Down_FAR, l_Up_NEAR, l_Up_FAR, l_LEFTLIM, l_RIGHTLIM);
                // ChangeCamDist runs only when the camera's farAway differs from the distance
                // wanted on that side.
                if (changeCamDist && leftFar!= cam.farAway)
                    cam.ChangeCamDist();
            }
            else
            {
                foreach (var g in visToInvis)
                {
                    g.SetActive(false);
                }
                foreach (var c in inVisToVis)
                {
                    c.SetActive(true);
                }
                cam.SetCameraParameters(r_NEAR, r_FAR, r_Down_NEAR, r_Down_FAR, r_Up_NEAR, r_Up_FAR, r_LEFTLIM, r_RIGHTLIM);
                if (changeCamDist)
                    if(rightFar!= cam.farAway)
                    cam.ChangeCamDist();
            }

        }
    }
}
