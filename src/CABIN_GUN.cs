/*
 * Runs a cabin sequence as states 0 to 7. OnEnable resets the door, colliders and scrolling
 * panels, then calls SetState(0), which resets the props and chains straight into state 1.
 * FixedUpdate moves state 1 to 2 once bigAmmo passes limAmmo. PushThePultButton steps states 3, 4
 * and 5 forward, and state 7 starts the lever and the wheel. While on is set, FixedUpdate flickers
 * sprites, drops letters and scrolls panels in loops. The sound methods map an int to a clip, play
 * or stop on one fixed source.
 */
using UnityEngine;

public class CABIN_GUN : MonoBehaviour
{
    public int state;//0 waiting, 1 ammoextract
    public Animator anim;
    public BoxCollider2D colDoor;
    public BoxCollider2D colForRemove;
    public PolygonCollider2D colForOnn;
    public AudioSource sorDoor;
    public AudioSource sorLedder;
    public AudioSource sorTV;
    public AudioSource sorLever;
    public AudioSource sorDuloMain;
    public AudioSource sorDuloCup;
    public AudioSource sorDuloManip;
    public AudioClip sndMech_1;
    public AudioClip sndMech_2;
    public AudioClip sndMech_3;
    public AudioClip sndMech_4;
    public bool on;
    public GameObject shadow;
    public GameObject packlights;


    public SpriteRenderer[] sprensblink;
    /// <summary>
    /// The flicker runs on every everyframe-th physics step. With everyframe 3 it runs on steps 3,
    /// 6, 9 and so on. A value of 0 or less never matches.
    /// </summary>
    public int everyframe;
    int evrfrm;
    public GameObject ledder;
    public GameObject downpos;
    public GameObject uppos;
    public GameObject bigAmmo;
    public Transform stposAmmo;
    public GameObject fakeBigAmmo;
    public GameObject brake;
    public AudioSource sorVagonetka;
    public AudioClip sndBrakes;
    public AudioClip sndRadar_1;
    public AudioClip sndRadar_2;
    public AudioClip sndLeverEnd;
    public AudioClip sndLoadAmmo;
    public AudioClip sndPsss;
    public AudioClip sndDuloMove;
    public AudioClip sndShelk;
    public AudioClip sndGetAmmo;
    public AudioClip sndVjuh;
    public ParticleSystem psSteamDulo;


    public Transform limAmmo;
    public Transform[] fallleterz;
    public float speed;
    public Transform limleft;
    public Transform limright;
    public Transform limup;
    public Transform limdown;

    public Transform par1;
    public Transform par2;
    public Transform limpar1;
    public Transform limpar2;
    public float speedpar;
    /// <summary>
    /// Awake overwrites this and stposPar2 with the scene positions, so inspector values don't
    /// last.
    /// </summary>
    public Vector3 stposPar1;
    public Vector3 stposPar2;
    public Transform graph;
    public Transform text;
    public Transform limgraph;
    public Transform limtext;
     Vector3 stposGraph;
     Vector3 stposText;
   public CabinePanel scrCabPanLedder;
    public CabinePanel scrCabPanLoad;
    public CabinePanel scrCabPanTarget;
    public CabinePanel scrCabPanFIRE;
    public CabinePULT scrPult;
    public GameObject ekranTarget;
    public CabineTVPerfokarta scrPerf;
    public SpriteRenderer sprenArrow;
    public EvilWheel scrWheel;

    // The panel start positions are taken once, where the scene placed them. They are the points
    // the scroll loops wrap back to.
    void Awake()
    {
        stposPar1 = par1.localPosition;
        stposPar2 = par2.localPosition;
        stposGraph = graph.localPosition;
        stposText = text.localPosition;
    }

        void OnEnable()
        {
            ekranTarget.SetActive(false);
        sprenArrow.enabled = false;
            // The animator is read from this object on every enable, replacing the inspector
            // reference.
            anim = GetComponent<Animator>();
        colForRemove.enabled = true;
            colForOnn.enabled = false;
            anim.SetBool("open", false);

            colDoor.enabled = true;
            on = false;
            // The scrolling panels go back to their start positions.
            par1.localPosition = stposPar1;
            par2.localPosition = stposPar2;
            graph.localPosition = stposGraph;
             text.localPosition = stposText;
            // SetState(0) comes last, after the panels are back at their start positions.
            SetState(0);

        }



    void Start()
    {

    
    }

   /// <summary>
   /// Only states 3, 4 and 5 respond. In any other state the button does nothing.
   /// </summary>
   public void PushThePultButton()
    {
        switch (state)
        {
            case 3:
                SetState(4);
                break;
            case 4:
                SetState(5);
                break;
            case 5:
                SetState(6);
                break;
        }
    }

    /// <summary>
    /// Each case writes state itself, so an unknown value changes nothing.
    /// </summary>
    public void SetState(int stt)
    {
        switch (stt)
        {
            case 0://waiting
                state = 0;
                bigAmmo.SetActive(false);
                bigAmmo.transform.position = stposAmmo.position;
                fakeBigAmmo.SetActive(false);
                brake.SetActive(false);
                shadow.SetActive(true);
                packlights.SetActive(false);
                ledder.transform.position = uppos.transform.position;
                brake.SetActive(false);
                // The chain into state 1 means a reset ends in state 1, with bigAmmo shown at its
                // start point.
                SetState(1);
                break;
            case 1://carry ammo
                state = 1;
                bigAmmo.SetActive(true);


                break;
            case 2://setammo + setledderdown
                state = 2;
                sorVagonetka.PlayOneShot(sndBrakes);
                // The moving ammo is swapped for the fixed fake copy, and the brake is shown.
                bigAmmo.SetActive(false);
                fakeBigAmmo.SetActive(true);
                brake.SetActive(true);
                scrCabPanLedder.UpPanel();
                break;
            case 3://ledderon
                state = 3;
                // Setting on starts the FixedUpdate effects. Only OnEnable clears it.
                on = true;
                shadow.SetActive(false);

                packlights.SetActive(true);
                anim.SetTrigger("ledder");
                sorLedder.Play();
                scrCabPanLoad.UpPanel();
                break;
            case 4://targetpanelup + radaron
                state = 4;
                anim.SetInteger("state", 4);
                scrPerf.anim.SetInteger("ekran", 1);
                ekranTarget.SetActive(true);
            sprenArrow.enabled= true;
                sorTV.clip = sndRadar_1;
                sorTV.Play();
                scrPult.OffLight();
                scrCabPanLedder.DownPanel();
                scrCabPanTarget.UpPanel();
                // The two colliders swap here, and only OnEnable swaps them back.
                colForRemove.enabled = false;
                colForOnn.enabled = true;

                break;
            case 5://fire panel up
                state = 5;
                anim.SetInteger("state", 5);
                scrPult.OffLight();
                scrCabPanLoad.DownPanel();
                scrCabPanFIRE.UpPanel();
                break;
            case 6://fire panel dIWN + levern
                sorLever.Play();
                state = 6;
                anim.SetTrigger("leverin");
                scrPult.OffLight();
                scrCabPanTarget.DownPanel();
                scrCabPanFIRE.DownPanel();
                break;
            case 7://fire
                state = 7;
                sorLever.PlayOneShot(sndLeverEnd);
                anim.SetTrigger("levergo");
                // Firing hands over to the wheel by setting its state to 2.
                scrWheel.SetState(2);
                break;
        }
    }
    public void STARTFIRE()
    {

    }


/// <summary>
/// EVENTS
/// </summary>
    public void A_MechPitch(float z)
    {
        sorDuloManip.pitch = z;
    }
    public void A_MechGoStop(int go)
    {
        // Case 0 stops the source and case 1 plays its assigned clip. Cases 2 and 3 layer
        // one-shots over whatever is playing.
        switch (go)
        {
            case 0:
                sorDuloManip.Stop();
                break;
            case 1:
                sorDuloManip.Play();
                break;
            case 2:
                sorDuloManip.PlayOneShot(sndGetAmmo);
                break;
            case 3:
                sorDuloManip.PlayOneShot(sndVjuh);
                break;
        }
    }
    public void CupPitch(float z)
    {
        sorDuloCup.pitch = z;
    }
    public void CupGoStop(int z)
    {
        if (z == 0)
        {
            sorDuloCup.Stop();
        }
        else sorDuloCup.Play();
    }
    public void DuloMove(int z)
    {
        // Case 1 assigns sndDuloMove, and TargetingSound assigns other clips to the same source.
        // Each play uses whichever clip was set last.
        switch (z)
        {
            case 0:
                sorDuloMain.Stop();
                break;
            case 1:
                sorDuloMain.clip = sndDuloMove;
                sorDuloMain.Play();
                break;
            case 2:
                sorDuloMain.PlayOneShot(sndLeverEnd);
                break;
            case 3:
                sorDuloMain.PlayOneShot(sndShelk);
                break;
            case 4:
                sorDuloMain.PlayOneShot(sndLoadAmmo);
                break;
            case 5:
                sorDuloMain.PlayOneShot(sndPsss);
                psSteamDulo.Play();
                break;
        }
    }
    public void SNDVagon(int z)
    {
        // Any positive value plays sndMech_4. Zero or below stops the source and plays the brake
        // one-shot.
        if (z > 0)
        {
            sorVagonetka.clip = sndMech_4;
            sorVagonetka.Play();
        }
        else
        {
            sorVagonetka.Stop();
            sorVagonetka.PlayOneShot(sndBrakes);
        }
    }
    public void SetRadarSnd(int num)
    {
        // Any num other than 1 selects the second radar clip.
        if (num == 1)
        {
            sorTV.clip = sndRadar_1;
            sorTV.Play();
        }
        else
        {
            sorTV.clip = sndRadar_2;
            sorTV.Play();
        }
    }
    public void TargetingSound(int x)
    {
        switch (x)
        {
            case 0:
                sorDuloMain.clip = sndMech_1;
                sorDuloMain.Play();
                break;
            case 1:
                sorDuloMain.clip = sndMech_2;
                sorDuloMain.Play();
                break;
            case 2:
                sorDuloMain.Stop();
                break;
        }
    }

    private void FixedUpdate()
    {
        // The check runs every step. Example: bigAmmo at x 5.1 past limAmmo at x 5 gives state 2,
        // and since state is no longer 1, it fires once.
        if (state == 1 && bigAmmo.transform.position.x > limAmmo.position.x)
        {
            SetState(2);
        }
        if(state >= 4)
        {
            // From state 4 on, the arrow's alpha is set to a random value from 0.65 to 1 each
            // step.
            sprenArrow.color = new Color(1,1,1, Random.Range(0.65f, 1));
        }
        if (on)
        {
            evrfrm++;
            if (evrfrm == everyframe)
            {
                foreach (var spren in sprensblink)
                {
                    spren.color = new Color(1, 1, 1, Random.Range(0.65f, 1));
                }

                par1.localScale = new Vector3(1, Random.Range(0.7f, 1), 1);
                // par2's y scale range starts at -0.7, so it can mirror vertically as well as
                // shrink.
                par2.localScale = new Vector3(1, Random.Range(-0.7f, 1), 1);
                graph.localScale = new Vector3(1, Random.Range(0.7f, 1), 1);
                evrfrm = 0;
            }

            foreach (var letter in fallleterz)
            {
                // Each letter moves by speed along its own y each step. Once at or below limdown,
                // it respawns at limup height with a random x between limleft and limright and z
                // 0.
                letter.Translate(0, speed, 0);
                if (letter.position.y <= limdown.position.y)
                {
                    letter.position = new Vector3(Random.Range(limleft.position.x, limright.position.x), limup.position.y, 0);
                }
            }

            // The panels scroll left by speedpar, with par2 at double speed, until they pass their
            // limit. Then they snap back to their start positions, forming a loop.
            if (par1.position.x > limpar1.position.x)
            {
                par1.transform.Translate(-speedpar, 0, 0);
            }
            else par1.localPosition = stposPar1;
            if (par2.position.x > limpar2.position.x)
            {
                par2.transform.Translate(-speedpar * 2, 0, 0);
            }
            else par2.localPosition = stposPar2;
            if (graph.position.x > limgraph.position.x)
            {
                graph.Translate(-speedpar, 0, 0);
            }
            else graph.localPosition = stposGraph;
            //text

            if (text.position.y < limtext.position.y)
            {
                text.Translate(0, speedpar, 0);
            }
            else text.localPosition = stposText;
        }

    }


    public void Door(bool opening)
    {
        // The door collider is off while the door is open. The door sound plays both on opening
        // and on closing.
        anim.SetBool("open", opening);
        colDoor.enabled = !opening;
        sorDoor.Play();
    }

}
