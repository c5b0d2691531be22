/*
 * Runs a direction-code puzzle played from a seat. A "hand" contact seats the hero, and after that
 * each full stick push is compared with the next entry of initDir. A correct push advances state
 * and lights the next sprite, and from the third step on it also starts a worker animation and a
 * computer light. A wrong push flashes red, and ResetState sends the sequence back to the start.
 * Update counts frames so that lamp flicker refreshes only every everyframe frames. The eighth
 * correct push plays the train animation, retargets the camera to camPoses[num], shows
 * scrWarTrain's final animation and marks the puzzle solved.
 */
using UnityEngine;

public class COMPS_Train_7 : MonoBehaviour
{
    /// <summary>
    /// The order gives the int codes passed to Check: up 0, right 1, down 2, left 3.
    /// </summary>
    public enum directionen
    {
        up,
        right,
        down,
        left
    }
    public SteamAchives scrAchives;
    public WarTrainMain scrWarTrain;
    public GameObject goHero;
    public GameObject goHeroOnBoard;
    public bool onboard;
    public bool canEnter;
    public bool lights;
    public bool solved;
    public SpriteRenderer[] sprShadowed;
    /// <summary>
    /// Fully transparent white, used to hide lamp sprites without disabling them.
    /// </summary>
    private Color alfaColor = new Color(1, 1, 1, 0);
    public SpriteRenderer lights_Up;
    public SpriteRenderer lights_Down;
    public SpriteRenderer lights_SideMain;
    public SpriteRenderer grinlitesLeft;
    public SpriteRenderer grinlitesMain;
    public SpriteRenderer grinlitesRight;
    public AudioSource sorLeft;
    public AudioSource sorMid;
    public AudioSource sorRight;
    public AudioClip sndRight;
    public AudioClip sndFalse;
    public AudioClip sndDone;
    public AudioClip[] sndEnterOut;

    public GameObject[] compsLights;
    public Animator[] worker_anims;
    public Animator animTrain;
    public Animator animHeroStatic;
    /// <summary>
    /// The required input sequence; state indexes into it, so Check reads initDir[0] through
    /// initDir[7].
    /// </summary>
    public directionen[] initDir;
    /// <summary>
    /// Count of correct pushes in the current attempt: 0 after a reset and 8 after completion.
    /// </summary>
    public int state;
    /// <summary>
    /// 0 while the player is away, 1 while a "Player" collider is in range (weak flicker) and 2
    /// once seated (strong flicker).
    /// </summary>
    public int stateMain;
    public int num;
    /// <summary>
    /// Flicker period in frames. evrfrm counts up to it and restarts, so it must be at least 1 or
    /// the equality test never matches.
    /// </summary>
    public int everyframe;
    int evrfrm;

    public CameraNovem scrCamera;
    public Transform[] camPoses;

    private void OnEnable()
    {
        state = 0;
        stateMain = 0;
        onboard = false;
        canEnter = true;
        ResetState();
        lights_Up.color = alfaColor;
        lights_Down.color = alfaColor;
        lights_SideMain.color = alfaColor;
        grinlitesLeft.color = alfaColor;
        grinlitesMain.color = alfaColor;
        grinlitesRight.color = alfaColor;
        // ResetState has just made sprShadowed[0] white, and this line returns it to gray so the
        // seat looks unlit until someone approaches.
        sprShadowed[0].color = Color.gray;
        goHeroOnBoard.SetActive(false);
        solved = false;
    }

    /// <summary>
    /// Clears the attempt: stops the side sounds, hides the progress lamps, grays each progress
    /// sprite except the first, stops the workers and computer lights, and reopens input later.
    /// </summary>
    public void ResetState()
    {
        sorLeft.Stop();
        sorRight.Stop();
        state = 0;
        lights_SideMain.color = alfaColor;
        grinlitesLeft.color = alfaColor;
        grinlitesRight.color = alfaColor;
        foreach (SpriteRenderer sp in sprShadowed)
            sp.color = Color.gray;
        sprShadowed[0].color = Color.white;
        foreach (Animator an in worker_anims)
            an.enabled = false;
        foreach (GameObject lh in compsLights)
            lh.SetActive(false);
        // Input stays blocked for 0.5 seconds after a reset, so a stick still held from the wrong
        // push is not read again at once.
        Invoke("SetCanEnterTrue", 0.5f);
    }

    void Update()
    {
        evrfrm++;
        if (onboard)
        {
            // Each accepted push clears canEnter and a delayed SetCanEnterTrue sets it back, so
            // one push gives one Check.
            if (canEnter)
            {
                // Only a full axis value of exactly ±1 counts, so small or partial stick tilts are
                // ignored. A diagonal counts once, as its first direction in this order.
                if (Input.GetAxis("Vertical") == 1)
                {
                    canEnter = false;
                    Check((int)directionen.up);
                }
                else if (Input.GetAxis("Horizontal") == 1)
                {
                    canEnter = false;
                    Check((int)directionen.right);
                }
                else if (Input.GetAxis("Vertical") == -1)
                {
                    canEnter = false;
                    Check((int)directionen.down);
                }
                else if (Input.GetAxis("Horizontal") == -1)
                {
                    canEnter = false;
                    Check((int)directionen.left);
                }
            }
            // The hero can leave the seat only before the puzzle is solved, and leaving does not
            // reset state, so progress is kept.
            if (Input.GetButtonDown("Action") && !solved)
            {
                onboard = false;
                goHero.SetActive(true);
                goHeroOnBoard.SetActive(false);
                sorMid.PlayOneShot(sndEnterOut[Random.Range(0, sndEnterOut.Length)]);
            }
        }
        // evrfrm counts every frame whether or not the hero is seated.
        if (evrfrm == everyframe)
        {
            if (stateMain != 0)
            {
                if (stateMain == 1)
                {
                    // Alpha is redrawn between 0.25 and 0.5 while the player is near and between
                    // 0.75 and 1 once seated, so the flicker strength shows the seat status.
                    grinlitesMain.color = new Color(grinlitesMain.color.r, grinlitesMain.color.g, grinlitesMain.color.b, Random.Range(0.25f, 0.5f));
                }
                else
                {
                    grinlitesMain.color = new Color(grinlitesMain.color.r, grinlitesMain.color.g, grinlitesMain.color.b, Random.Range(0.75f, 1f));
                }
            }
            if (state > 0)
            {
                // After one correct push only the left green lamp flickers; from two on, both side
                // lamps do.
                if (state < 2)
                {
                    grinlitesLeft.color = new Color(grinlitesLeft.color.r, grinlitesLeft.color.g, grinlitesLeft.color.b, Random.Range(0.75f, 1f));
                }
                else
                {
                    grinlitesLeft.color = new Color(grinlitesLeft.color.r, grinlitesLeft.color.g, grinlitesLeft.color.b, Random.Range(0.75f, 1f));
                    grinlitesRight.color = new Color(grinlitesRight.color.r, grinlitesRight.color.g, grinlitesRight.color.b, Random.Range(0.75f, 1f));
                }
                // The side lamp flickers yellow while inputs remain and turns green once state
                // reaches initDir.Length.
                if (state < initDir.Length)
                {
                    lights_SideMain.color = new Color(1f, 0.9f, 0.01f, Random.Range(0.75f, 1f));
                }
                else
                {
                    lights_SideMain.color = new Color(0f, 1f, 0f, Random.Range(0.75f, 1f));
                }
            }
            // lights stays true for 0.5 seconds after a Check, until LightOff clears it. During
            // that time the up and down lamps flicker in the colour Check gave them.
            if (lights)
            {
                lights_Up.color = new Color(lights_Up.color.r, lights_Up.color.g, lights_Up.color.b, Random.Range(0.75f, 1f));
                lights_Down.color = new Color(lights_Down.color.r, lights_Down.color.g, lights_Down.color.b, Random.Range(0.75f, 1f));
            }
            evrfrm = 0;
        }
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        // Trigger events are ignored while seated, so contacts during play do not change
        // stateMain.
        if (!onboard)
        {
            // solved blocks re-seating once the puzzle is done.
            if (collision.CompareTag("hand") && !solved)
            {
                onboard = true;
                goHero.SetActive(false);
                goHeroOnBoard.SetActive(true);
                stateMain = 2;
                sprShadowed[0].color = Color.white;
                grinlitesMain.color = Color.white;
                sorMid.PlayOneShot(sndEnterOut[Random.Range(0, sndEnterOut.Length)]);
            }
            // Standing nearby only dims the seat in and starts the weak flicker, until
            // OnTriggerExit2D sets stateMain back to 0.
            if (collision.CompareTag("Player"))
            {
                stateMain = 1;
                sprShadowed[0].color = new Color(0.75f, 0.75f, 0.75f, 1f);
                grinlitesMain.color = Color.white;
            }
        }
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
        if (!onboard)
        {
            if (collision.CompareTag("Player"))
            {
                stateMain = 0;
                sprShadowed[0].color = Color.gray;
                grinlitesMain.color = Color.black;
            }
        }
    }

    public void SetCanEnterTrue()
    {
        canEnter = true;
    }

    public void LightOff()
    {
        lights = false;
        lights_Up.color = alfaColor;
        lights_Down.color = alfaColor;
    }

    /// <summary>
    /// Compares dir with initDir[state]; the caller clears canEnter first. A wrong push and steps 1
    /// through 7 schedule input to reopen, but the final step does not.
    /// </summary>
    public void Check(int dir)
    {
        // The hero animation plays on every push, right or wrong.
        animHeroStatic.SetTrigger("go");
        if ((int)initDir[state] == dir)
        {
            lights = true;
            lights_Up.color = Color.green;
            lights_Down.color = Color.green;
            Invoke("LightOff", 0.5f);
            switch (state)
            {
                // Steps 1 and 2 light sprites 1 and 2 and start the left and right looping sounds.
                case 0:
                    state = 1;
                    sprShadowed[1].color = Color.white;
                    sorLeft.Play();
                    Invoke("SetCanEnterTrue", 0.5f);
                    sorMid.PlayOneShot(sndRight);
                    break;
                case 1:
                    state++;
                    sprShadowed[state].color = Color.white;
                    sorRight.Play();
                    Invoke("SetCanEnterTrue", 0.5f);
                    sorMid.PlayOneShot(sndRight);
                    break;
                case 2:                    
                    state++;
                    sprShadowed[state].color = Color.white;
                    // From here on, the worker and light index is state − 3, so the third correct
                    // push enables worker_anims[0] and the eighth enables worker_anims[5].
                    worker_anims[state - 3].enabled = true;
                    compsLights[state - 3].SetActive(true);
                    Invoke("SetCanEnterTrue", 0.5f);
                    sorMid.PlayOneShot(sndRight);
                    break;
                case 3:
                    state++;
                    sprShadowed[state].color = Color.white;
                    worker_anims[state - 3].enabled = true;
                    compsLights[state - 3].SetActive(true);
                    Invoke("SetCanEnterTrue", 0.5f);
                    sorMid.PlayOneShot(sndRight);
                    break;
                case 4:
                    state++;
                    sprShadowed[state].color = Color.white;
                    worker_anims[state - 3].enabled = true;
                    compsLights[state - 3].SetActive(true);
                    Invoke("SetCanEnterTrue", 0.5f);
                    sorMid.PlayOneShot(sndRight);
                    break;
                case 5:
                    state++;
                    sprShadowed[state].color = Color.white;
                    worker_anims[state - 3].enabled = true;
                    compsLights[state - 3].SetActive(true);
                    Invoke("SetCanEnterTrue", 0.5f);
                    sorMid.PlayOneShot(sndRight);
                    break;
                case 6:
                    state++;
                    sprShadowed[state].color = Color.white;
                    worker_anims[state - 3].enabled = true;
                    compsLights[state - 3].SetActive(true);
                    Invoke("SetCanEnterTrue", 0.5f);
                    sorMid.PlayOneShot(sndRight);
                    break;
                case 7:
                    state++;
                    sprShadowed[state].color = Color.white;
                    worker_anims[state - 3].enabled = true;
                    compsLights[state - 3].SetActive(true);
                    // No SetCanEnterTrue is scheduled here, so after solving canEnter stays false
                    // and further pushes are ignored.
                    sorMid.PlayOneShot(sndDone);

                    if(animTrain != null)
                    {
                        animTrain.SetInteger("num", num);
                        animTrain.SetTrigger("go");
                    }
                    scrCamera.target = camPoses[num];
                    if(!scrCamera.farAway)
                    scrCamera.ChangeCamDist();
                    scrWarTrain.goAllAnim.SetActive(true);
                    // Blocks both leaving with Action and seating again through the trigger.
                    solved = true;
                    if (scrAchives != null)
                    {
                        scrAchives.SetAchive();
                    }
                    break;
                default:
                    break;
            }
        }
        else
        {
            sorMid.PlayOneShot(sndFalse);
            lights = true;
            lights_Up.color = Color.red;
            lights_Down.color = Color.red;
            Invoke("LightOff", 0.5f);
            // A wrong push discards all progress; ResetState also reopens input after 0.5 seconds.
            ResetState();
        }

    }

    /// <summary>
    /// Shows the walking hero and hides the seated one, without touching state or solved.
    /// </summary>
    public void FinaleOutHero()
    {
        goHero.SetActive(true);
        goHeroOnBoard.SetActive(false);
    }
}
