/*
 * Drives an ending sequence as states 0 to 4, together with a fade cover for a cabin. The final
 * panel puzzle calls SetState(1), and each hand touch reported through PuzAddsTrigger calls
 * TriggerGo to advance one state: state 2 opens the gate and state 3 launches the real wagon.
 * State 4 starts when the hero leaves the cabin trigger on cabMarker's right after the wagon has
 * left on that side. It closes the door, sounds the siren, retargets the camera and starts a 4
 * second countdown to GoUp. FixedUpdate reads the same state to fade the cover, scroll objects,
 * flicker lights and cycle lamps.
 */
using UnityEngine;


public class PuzAddsMain : MonoBehaviour
{
    public Animator animDoorCab;
    public Animator anim;
    public BoxCollider2D colDoor;
    public BoxCollider2D colMain;
    public AudioSource sorDoor;
    public AudioSource sor;
    public AudioSource sor2;
    public AudioSource sorWheel1;
    public AudioSource sorWheel2;
    /// <summary>
    /// Alpha of the cover sprite, from 1 (opaque) to 0 (clear). It changes by 1.5 per second, so a
    /// full fade takes about 0.67 s.
    /// </summary>
    float visvar;
    public SpriteRenderer sprenCover;
    /// <summary>
    /// inside picks the fade direction, and transition keeps the fade running until visvar reaches
    /// its end.
    /// </summary>
    bool inside;
    bool transition;
    public Transform cabMarker;
    public Collider2D coVagon;
    public Rigidbody2D rbVagon;
    public int forceX;
    public int forceY;
    /// <summary>
    /// Set only when the wagon's collider leaves the trigger to the right of cabMarker.
    /// </summary>
    bool vagondone;
    public int state;
    public GameObject trigger;
    public Transform pos1;
    public Transform pos2;
    public Transform posVag;
    public GameObject goVagon;
    public GameObject fakeVagon;
    public SpriteRenderer sprenEkran;
    public SpriteRenderer sprenBut1;
    public SpriteRenderer sprenBut2;
    public int everyframe;
    int evrfrm;
    /// <summary>
    /// moveobj, speed, dist and curdist are indexed together, so each needs at least moveobj.Length
    /// entries.
    /// </summary>
    public Transform[] moveobj;
    public float[] speed;
    public float[] dist;
    public float[] curdist;
    public SpriteRenderer sprenConveer;
    public Sprite[] sprConv;
    /// <summary>
    /// Index into sprConv, cycling 0, 1, 2.
    /// </summary>
    public int conv;
    public AudioClip vorotaOpen;
    public AudioClip clik;
    public AudioClip siren;
    public AudioClip startconv;
    public SpriteRenderer[] sprenLamps;
    SpriteRenderer cursprenLamp;
    /// <summary>
    /// Index of the lamp that is currently lit in sprenLamps.
    /// </summary>
    public int cnt;
    public float tmrLamp;
    public float camDist;
    public Transform camTarget;
    public float tmrEnd;
    public bool endGo;

    public GameObject panelTemp;
    public SceneTranslator scTR;
    /// <summary>
    /// Resets to state 0: cover opaque, cabin door open, fake wagon shown, panel lights and trigger
    /// hidden, and every lamp off with the first one marked current.
    /// </summary>
    private void OnEnable()
    {
        panelTemp.SetActive(false);
        endGo = false;
        cursprenLamp = sprenLamps[0];
        colMain.enabled = true;
        cnt = 0;
        tmrLamp = 0;
        animDoorCab.SetBool("open", true);
        colDoor.enabled = false;
        visvar = 1;
        inside = false;
        transition = false;
        vagondone = false;
        sprenCover.color = Color.white;
        state = 0;
        goVagon.SetActive(false);
        fakeVagon.SetActive(true);
        sprenEkran.enabled = false;
        sprenBut1.enabled = false;
        sprenBut2.enabled = false;
        trigger.SetActive(false);
        sor.Stop();
        sor2.Stop();
        foreach (var lamp in sprenLamps)
        {
            lamp.enabled = false;
        }
    }

    public void TriggerGo()
    {
        // Values past 4 match no case in SetState, so extra touches change nothing.
        SetState(state + 1);
    }

    public void TriggerOn()
    {
        trigger.SetActive(true);
    }

    /// <summary>
    /// Only 1 to 4 do anything, and each case stores the state itself.
    /// </summary>
    public void SetState(int stt)
    {
        switch (stt)
        {
            case 1:
                {
                    state = 1;
                    sprenEkran.enabled = true;
                    sprenBut1.enabled = true;
                    sprenBut2.enabled = true;
                    sprenBut1.color = Color.red;
                    sprenBut2.color = Color.red;
                    sor.Play();
                    sor.volume = 0.4f;
                    trigger.SetActive(true);
                    // The trigger waits at pos1 for the press that leads to state 2.
                    trigger.transform.position = pos1.position;
                }
                break;
            case 2:
                {
                    state = 2;
                    sor.volume = 0.7f;
                    sor.PlayOneShot(clik);
                    sor.PlayOneShot(vorotaOpen);
                    sprenBut1.color = Color.green;
                    anim.SetBool("open", true);
                    trigger.SetActive(false);
                    // Parked at pos2 but hidden until TriggerOn shows it again.
                    trigger.transform.position = pos2.position;
                }
                break;
            case 3:
                {
                    state = 3;
                    sor.PlayOneShot(clik);
                    sor2.Play();
                    sor2.PlayOneShot(startconv);
                    sprenBut2.color = Color.green;
                    trigger.SetActive(false);
                    goVagon.SetActive(true);
                    fakeVagon.SetActive(false);
                    // The real wagon replaces the static one and gets a single push of (forceX,
                    // forceY).
                    rbVagon.AddForce(new Vector2(forceX, forceY));
                }
                break;
            case 4:
                {
                    state = 4;
                    sorWheel1.PlayOneShot(siren);
                    tmrEnd = 4;
                    endGo = true;
                    animDoorCab.SetBool("open",false);
                    colDoor.enabled = true;
                    sorDoor.Play();
                    colMain.enabled = false;
                    // With inside false the cover fades back in. Once it is opaque, FixedUpdate
                    // hides the hero and the wagon.
                    transition = true;
                    inside = false;
                    CameraNovem.init.target = camTarget;
                    CameraNovem.init.SetCameraParameters(camDist,camDist,-10000,-10000,10000,10000,-100000,100000);
                }
                break;
        }
    }

    public void OnTriggerEnter2D(Collider2D co)
    {
        if (co.CompareTag("Player"))
        {
            // Entering the cabin fades the cover out.
            transition = true;
            inside = true;
        }
    }

    public void OnTriggerExit2D(Collider2D co)
    {
        if (co==coVagon)
        {
            // Recomputed each time the wagon leaves, so a later exit on the left clears it.
            vagondone = coVagon.transform.position.x > cabMarker.position.x;
        }
        if (co.CompareTag("Player"))
        {
            // Leaving on the left fades the cover in. Leaving on the right ends the sequence only
            // if the wagon is already through.
            if (co.transform.position.x < cabMarker.position.x)
            {
                transition = true;
                inside = false;
            }
            else
            {
                if (vagondone)
                {
                    SetState(4);
                }
            }
        }
    }

    public void EndLevel()
    {
        scTR.GoToLev();
    }

    /// <summary>
    /// Cycles through the warning lamps. With 4 lamps, cnt goes 0, 1, 2, 3, 0, and each lamp stays
    /// on for at least 0.05 seconds.
    /// </summary>
    public void SprenLampChange()
    {
        cursprenLamp.enabled = false;
        if (cnt == sprenLamps.Length-1)
        {
            cnt = 0;
        }
        else
        {
            cnt++;
        }
        cursprenLamp = sprenLamps[cnt];
        cursprenLamp.enabled = true;
        tmrLamp = 0.05f;

    }

    public void GoUp()
    {
        sorWheel1.Play();
        sorWheel2.Play();
        anim.SetTrigger("go");
        endGo = false;
    }
    private void FixedUpdate()
    {
        // GoUp clears endGo, so it runs once per countdown.
        if (endGo)
        {
            if (tmrEnd <= 0)
            {
                GoUp();
            }
            else
            {
                tmrEnd -= Time.fixedDeltaTime;
            }
        }
        if (transition)
        {
            if (inside)
            {
                if (visvar>0)
                {
                    // visvar can overshoot 0 or 1 by one step before transition stops.
                    visvar -= Time.fixedDeltaTime*1.5f;
                }
                else
                {
                    transition = false;
                }
            }
            else
            {
                if (visvar < 1)
                {
                    visvar += Time.fixedDeltaTime * 1.5f;
                }
                else
                {
                    transition = false;
                    if (state==4)
                    {
                        Hero.instance.gameObject.SetActive(false);
                        goVagon.SetActive(false);
                    }
                }
            }
            sprenCover.color = new Color(sprenCover.color.r,sprenCover.color.g,sprenCover.color.b,visvar);
        }
        if (state > 0)
        {
            for (int i = 0; i < moveobj.Length; i++)
            {
                if (curdist[i]<dist[i])
                {
                    // Translate moves along the object's local y. Example: speed 2 and dist 1 move
                    // 0.02 per step, and after 50 steps the object shifts back 1 along world y.
                    moveobj[i].Translate(0, speed[i] * 0.01f, 0);
                    curdist[i] += Mathf.Abs(speed[i] * 0.01f);
                }
                else
                {
                    moveobj[i].position = new Vector3(moveobj[i].position.x, moveobj[i].position.y - dist[i]*Mathf.Sign(speed[i]), moveobj[i].position.z);
                    curdist[i] = 0;
                }
            }
            evrfrm += 1;
            if (evrfrm==everyframe)
            {
                sprenEkran.color = new Color(1,1,1,Random.Range(0.65f,1));
                sprenBut1.color = new Color(sprenBut1.color.r, sprenBut1.color.g, sprenBut1.color.b, Random.Range(0.65f, 1));
                sprenBut2.color = new Color(sprenBut2.color.r, sprenBut2.color.g, sprenBut2.color.b, Random.Range(0.65f, 1));
                // The conveyor animation runs only from state 3 on and needs three sprites in
                // sprConv.
                if (state>2)
                {
                    sprenConveer.sprite = sprConv[conv];
                    conv += 1;
                    if (conv==3)
                    {
                        conv = 0;
                    }
                }
                evrfrm = 0;
            }
            if (state == 4)
            {
                // Lamps advance each time tmrLamp runs out, and the current lamp flickers every
                // step.
                if (tmrLamp<= 0)
                {
                    SprenLampChange();
                }
                else
                {
                    tmrLamp -= Time.fixedDeltaTime;
                }
                cursprenLamp.color = new Color(1, 1, 1,Random.Range(0.65f, 1));
            }
        }
    }
}
