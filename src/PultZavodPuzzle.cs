/*
 * Runs a battery puzzle at a control panel with slots 0 to 6. The hero stands in the trigger,
 * holds Action to show a cursor light, steers it between slots with the axes, and releases Action
 * to take or place a battery there. Update sends Action down to ManStarting and Action up to
 * ManEnd, and StayHero moves the light. ManEnd only picks an animation; the slot and the carried
 * battery change later in AnimFunc, which PultZavodPuzzleAdds.Function calls. VisualBats then
 * turns the filled slots 0 to 3 into a charge gauge, and on the final block a full charge starts
 * the PuzAddsMain sequence.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PultZavodPuzzle : MonoBehaviour
{
    /// <summary>
    /// Optional achievement hook; the solve still runs when it is not assigned.
    /// </summary>
    public SteamAchives scrAchives;
    /// <summary>
    /// Cursor highlight for each slot, indexed like sprenBats; only the one held in cursprenlight
    /// is shown.
    /// </summary>
    public SpriteRenderer[] sprenLights;
    /// <summary>
    /// Slot sprites: an enabled sprite means the slot holds a battery. Indices 0 to 6 are used, and
    /// only 0 to 3 count toward the charge.
    /// </summary>
    public SpriteRenderer[] sprenBats;
    public bool[] baterexist;
    /// <summary>
    /// Selects the final-block variant: slots 0 to 3 start empty, the left and right tables differ,
    /// and a full charge solves it.
    /// </summary>
    public bool finalblock;
    public Hero scrHero;
    /// <summary>
    /// Handed to the hero as targetMain while it stands at the panel.
    /// </summary>
    public Transform target;
    public Animator animHero;
    public Animator animBlock;
    public float x;
    public float y;
    /// <summary>
    /// Edge lock for steering: set when an axis is pressed, cleared only when both axes read zero.
    /// </summary>
    public bool butdown;
    /// <summary>
    /// True between ManStarting and ManEnd.
    /// </summary>
    public bool manipstart;
    /// <summary>
    /// True while the hero carries a battery taken from a slot.
    /// </summary>
    public bool taken;
    /// <summary>
    /// Charge gauge; its fillAmount also decides whether FixedUpdate flickers it.
    /// </summary>
    public Image imgBattery;
    /// <summary>
    /// Number of fixed steps between flicker updates.
    /// </summary>
    public int everyframe;
    int evrfrm;
    public SpriteRenderer sprenBigBat;
    public SpriteRenderer sprenLitBat;
    public MoverZavod scrMover;
    /// <summary>
    /// Weight of the carried battery: 3 for a big one taken from slot 0, 2 or 4, and 1 for a small
    /// one.
    /// </summary>
    public int curBatWeit;
    /// <summary>
    /// Weight each slot accepts; ManEnd compares it with curBatWeit before a placement.
    /// </summary>
    public int[] batWeit;

    public int curPosLight;
    /// <summary>
    /// Chooses between the two steering tables in FlashRight and FlashLeft.
    /// </summary>
    public bool havebigbat;
    /// <summary>
    /// Currently shown cursor light, or null after an action.
    /// </summary>
    SpriteRenderer cursprenlight;
    /// <summary>
    /// Whichever of the green or red lights ManStarting last showed; FixedUpdate flickers it while
    /// it is enabled.
    /// </summary>
    SpriteRenderer curgrenred;
    public SpriteRenderer greenlight;
    public SpriteRenderer redlight;
    public SpriteRenderer lamp;
    /// <summary>
    /// canpush and tmrbut form the cooldown after a release: pressing is blocked until tmrbut
    /// reaches zero.
    /// </summary>
    bool canpush;
    float tmrbut;

    public bool solved;
    public BoxCollider2D col;

    public AudioSource sor;
    public AudioSource sorGul;
    public AudioSource sorBlock;
    public AudioClip mech1;
    public AudioClip mech2;
    public AudioClip lamplightmove;
    public AudioClip schelk;
    public AudioClip sndSolve;
    public AudioClip shutdown;
    public AudioClip wrong;

    public PuzAddsMain scrPuzAdds;

    public MolochLightning scrLightnng;
    /// <summary>
    /// Whether the hero is registered with this panel; Update reads input only while it is set.
    /// </summary>
    public bool incol;


    /// <summary>
    /// Resets the panel each time it is enabled. Only slots 0 to 3 are set here, so slots 4 to 6
    /// keep what they held. On the final block the empty slots give charge 0, so the VisualBats
    /// call plays the shutdown sound.
    /// </summary>
    private void OnEnable()
    {
        incol = false;
        solved = false;
        if (!finalblock)
        {
            animBlock.SetFloat("block", 0);
        }
        else
        {
            animBlock.SetFloat("block", 1);
        }
        greenlight.enabled = false;
        redlight.enabled = false;
        butdown = false;
        manipstart = false;
        animBlock.SetInteger("crab", 0);
        taken = false;
        if (finalblock)
        {
            sprenBats[0].enabled = false;
            sprenBats[1].enabled = false;
            sprenBats[2].enabled = false;
            sprenBats[3].enabled = false;
        }
        else
        {
            sprenBats[0].enabled = true;
            sprenBats[1].enabled = true;
            sprenBats[2].enabled = true;
            sprenBats[3].enabled = true;
        }
        VisualBats();
        sprenBigBat.enabled = false;
        sprenLitBat.enabled = false;
        canpush = true;
        col.enabled = true;
    }

    /// <summary>
    /// Adds up the charge in slots 0 to 3. Slots 0 and 2 give 1 each and slots 1 and 3 give 0.5
    /// each, so a full set is 3. For example, with slots 0 and 1 filled, charge = 1.5, the fill
    /// is 0.5 and the pitch is 0.75.
    /// </summary>
    public void VisualBats()
    {
        float charge = 0;
        if (sprenBats[0].enabled)
        {
            charge += 1;
        }
        if (sprenBats[1].enabled)
        {
            charge += 0.5f;
        }
        if (sprenBats[2].enabled)
        {
            charge += 1;
        }
        if (sprenBats[3].enabled)
        {
            charge += 0.5f;
        }
        // Example: all four slots filled give charge 3, a full gauge and pitch 1.5.
        imgBattery.fillAmount = charge/3;
        sorGul.pitch = charge/2;

        // Plays each time the gauge is recomputed with no filled slot among 0 to 3.
        if (charge == 0)
        {
            sorBlock.PlayOneShot(shutdown);
        }
        if (finalblock)
        {
            // solved latches, so the solve sequence runs once per enable even if batteries move
            // afterwards.
            if (!solved && charge == 3)
            {
                solved = true;
                scrPuzAdds.SetState(1);
                sorBlock.PlayOneShot(sndSolve);
                if (scrAchives != null)
                {
                    scrAchives.SetAchive();

                }
                scrLightnng.TurnOn();
            }
        }
    }

    private void Start()
    {
        // Hero references come from the Hero singleton, so input and trigger handling depend on
        // Start having run.
        scrHero = Hero.instance;
        animHero = scrHero.anim;
    }
    public void PlaySoundMech()
    {
        // Random.Range with int bounds leaves out the upper bound, so each clip has an even
        // chance.
        if (Random.Range(0, 2) == 0)
        {
            sor.PlayOneShot(mech1);
        }
        else
        {
            sor.PlayOneShot(mech2);
        }
    }

    private void FixedUpdate()
    {
        evrfrm += 1;
        // Example: with everyframe 3 the flicker runs on steps 3, 6, 9 and so on; a value below 1
        // never matches, so nothing flickers. Each alpha is drawn from 0.51 to 1.
        if (evrfrm == everyframe)
        {
            if (imgBattery.fillAmount != 0)
            {
                imgBattery.color = new Color(1, 1, 1, Random.Range(0.51f, 1));
            }
            if (cursprenlight != null)
            {
                if (cursprenlight.enabled)
                {
                    cursprenlight.color = new Color(1, 1, 1, Random.Range(0.51f, 1));
                }
            }
            if (lamp.enabled)
            {
                lamp.color = new Color(1, 1, 1, Random.Range(0.51f, 1));
            }
            if (curgrenred != null)
            {
                if (curgrenred.enabled)
                {
                    curgrenred.color = new Color(1, 1, 1, Random.Range(0.51f, 1));
                }
            }
            evrfrm = 0;
        }

        if (!canpush)
        {
            // The 0.4 s set in ManEnd counts down by fixedDeltaTime; with a 0.02 s step that is
            // about 20 steps. Then the lamp and collider come back.
            if (tmrbut <= 0)
            {
                canpush = true;
                lamp.enabled = true;
                col.enabled = true;
                // Restores the hero registration if incol is set again by the time the cooldown
                // ends.
                if (incol)
                {
                    EnterHero();
                }
            }
            else
            {
                tmrbut -= Time.fixedDeltaTime;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            EnterHero();
        }
    }
    /// <summary>
    /// Registers this panel with the hero: its panel flag, facing, target and back-reference.
    /// ExitHero clears them again.
    /// </summary>
    public void EnterHero()
    {
        incol = true;
        scrHero.onPult = true;
        scrHero.right = true;
        scrHero.targetMain = target;
        scrHero.zavodPult = this;
    }

    public void Update()
    {
        if (incol)
        {
            // A press only starts once the cooldown from the last release has run out.
            if (Input.GetButtonDown("Action") && canpush)
            {
                ManStarting();
                Debug.Log("zzzzzzzzzzzzzzzzzz");
            }

            // Once solved, releasing Action no longer ends the manipulation.
            if (Input.GetButtonUp("Action") && manipstart && !solved)
            {
                ManEnd();
                Debug.Log("sadddddddddddddddddd");
            }
            // Steering runs only while the hero's onPulting flag is set.
            if (scrHero.onPulting)
            {
                StayHero();
            }
        }
    }

    /// <summary>
    /// Moves the cursor to slot pos: it passes the position to the panel animator, switches the old
    /// highlight off and the new one on. pos must be a valid index of sprenLights.
    /// </summary>
    public void SetStateLight(int pos)
    {
        animBlock.SetInteger("pos", pos);
        animBlock.SetTrigger("ready");
        curPosLight = pos;
        if (cursprenlight != null)
        {
            cursprenlight.enabled = false;
        }
        cursprenlight = sprenLights[pos];
        cursprenlight.enabled = true;
    }

    /// <summary>
    /// Starts a manipulation and picks the steering table. With empty hands havebigbat copies
    /// whether slot 4 is filled, and the green light shows. When carrying, havebigbat means the
    /// carried battery is big (weight 3), and the red light shows. The cursor reappears at the last
    /// position.
    /// </summary>
    public void ManStarting()
    {
        PlaySoundMech();
        if (!taken)
        {
            animBlock.SetInteger("crab", 2);
            havebigbat = sprenBats[4].enabled;
            curgrenred = greenlight;
        }
        else
        {
            curgrenred = redlight;
            if (curBatWeit == 3)
            {
                havebigbat = true;
            }
            else
            {
                havebigbat = false;
            }
        }
        SetStateLight(curPosLight);
        curgrenred.enabled = true;
        manipstart = true;
    }

    /// <summary>
    /// Applies the move that ManEnd chose. Taking empties the slot and sets the carried sprite and
    /// weight. Placing fills the slot and hides both carried sprites. Each branch checks the slot
    /// again, so a call that finds nothing to do changes no slot but still refreshes the gauge and
    /// plays the sounds.
    /// </summary>
    public void AnimFunc()
    {
        if (!taken)
        {
            if (sprenBats[curPosLight].enabled)
            {
                sprenBats[curPosLight].enabled = false;
                if (curPosLight == 0 || curPosLight == 2 || curPosLight == 4)
                {
                    sprenBigBat.enabled = true;
                    animBlock.SetInteger("crab", 3);
                    curBatWeit = 3;
                }
                else
                {
                    sprenLitBat.enabled = true;
                    animBlock.SetInteger("crab", 1);
                    curBatWeit = 1;
                }
                taken = true;
            }
        }
        else
        {
            if (!sprenBats[curPosLight].enabled)
            {
                sprenBats[curPosLight].enabled = true;
                sprenBigBat.enabled = false;
                sprenLitBat.enabled = false;
                animBlock.SetInteger("crab", 0);
                taken = false;
            }
        }
        // Slots 4 to 6 also call the mover's SetBettery, whichever branch ran.
        if (curPosLight > 3)
        {
            scrMover.SetBettery();
        }
        VisualBats();

        PlaySoundMech();
        sor.PlayOneShot(schelk);


        // The cursor stays hidden until the next ManStarting shows it again.
        if (cursprenlight != null)
        {
            cursprenlight.enabled = false;
        }
        cursprenlight = null;
    }

    /// <summary>
    /// Runs when Action is released. It starts the 0.4 s cooldown, turns off the collider and
    /// detaches the hero, then only chooses an animation: "takegive" for a legal move, or "fall"
    /// with the wrong sound. The slot itself changes later in AnimFunc.
    /// </summary>
    public void ManEnd()
    {
        PlaySoundMech();
        if (manipstart)
        {
            canpush = false;
            tmrbut = 0.4f;
            col.enabled = false;
            ExitHero();
            lamp.enabled = false;
            if (!taken)
            {
                // Taking needs a filled slot; up set to true marks the animation as a take.
                if (sprenBats[curPosLight].enabled)
                {
                    animBlock.SetTrigger("takegive");
                    animBlock.SetBool("up", true);
                }
                else
                {
                    sor.PlayOneShot(wrong);
                    animBlock.SetTrigger("fall");
                    if (cursprenlight != null)
                    {
                        cursprenlight.enabled = false;
                    }
                    cursprenlight = null;
                }
            }
            else
            {
                // Placing needs an empty slot whose batWeit equals the carried weight. For
                // example, carrying a small battery (1) to a slot with batWeit 3 fails.
                if (!sprenBats[curPosLight].enabled && curBatWeit == batWeit[curPosLight])
                {
                    // Slot 4 excludes slots 5 and 6. Placing into 4 while 5 or 6 is filled fails,
                    // and so does placing into 5 or 6 while 4 is filled.
                    if ((curPosLight == 4 && sprenBats[5].enabled) ||
                       ((curPosLight == 4 && sprenBats[6].enabled) ||
                       ((curPosLight == 5 && sprenBats[4].enabled) ||
                       (curPosLight == 6 && sprenBats[4].enabled))))
                        {
                        sor.PlayOneShot(wrong);
                        animBlock.SetTrigger("fall");
                        if (cursprenlight != null)
                        {
                            cursprenlight.enabled = false;
                        }
                        cursprenlight = null;
                    }
                    else
                    {
                        animBlock.SetTrigger("takegive");
                        animBlock.SetBool("up", false);
                    }
                }
                else
                {
                    sor.PlayOneShot(wrong);
                    animBlock.SetTrigger("fall");
                    if (cursprenlight != null)
                    {
                        cursprenlight.enabled = false;
                    }
                    cursprenlight = null;
                }
            }
            curgrenred.enabled = false;
            manipstart = false;
        }
    }

    /// <summary>
    /// The hero's buttonParameter is five times the larger absolute move axis, and it keeps its
    /// last value when both axes are zero. Steering is edge-triggered: the first non-zero axis
    /// moves the light one step and sets butdown, so holding a direction moves it only once.
    /// </summary>
    public void StayHero()
    {
        x = 5 * Mathf.Abs(scrHero.moveHor);
        y = 5 * Mathf.Abs(scrHero.moveVer);
        if (x != 0 || y != 0)
        {
            if (x > y)
            {
                animHero.SetFloat("buttonParameter", x);
            }
            else
            {
                animHero.SetFloat("buttonParameter", y);
            }
        }

        if (!butdown)
        {
            if (Input.GetAxisRaw("Horizontal") != 0)
            {
                if (Input.GetAxisRaw("Horizontal") > 0)
                {
                    FlashRight();
                }
                else
                {
                    FlashLeft();
                }

                butdown = true;
            }
            // Both checks run in the same frame, so a diagonal press makes a horizontal step and
            // then a vertical one.
            if (Input.GetAxisRaw("Vertical") != 0)
            {
                if (Input.GetAxisRaw("Vertical") > 0)
                {
                    FlashUp();
                }
                else
                {
                    FlashDown();
                }

                butdown = true;
            }
            
        }
        else
        {
            if (Input.GetAxisRaw("Horizontal") == 0 && Input.GetAxisRaw("Vertical") == 0)
            {
                butdown = false;
            }
        }
    }

    /// <summary>
    /// Up always goes to slot 0, and FlashDown always goes to slot 2, on either block. No sound
    /// plays when the light is already there.
    /// </summary>
    public void FlashUp()
    {
        if (curPosLight != 0)
        {
            SetStateLight(0);
            PlaySoundMech();
        }
    }

    /// <summary>
    /// Steps by a table chosen by finalblock and havebigbat; positions with no case or an empty
    /// case stay put. On the ordinary block, 3 goes to 2 and 0 and 2 go to 1; from 1 it goes to 4
    /// with havebigbat, otherwise to 5, and 5 goes to 6. On the final block, 4 (with havebigbat) or
    /// 6 (without) leads back to 3. Example: ordinary block, empty hands, slot 4 empty, so right
    /// from 1 lands on 5.
    /// </summary>
    public void FlashRight()
    {
        if (!finalblock)
        {
            if (havebigbat)
            {
                switch (curPosLight)
                {
                    case 0:
                        {
                            SetStateLight(1);
                            PlaySoundMech();
                        }
                        break;
                    case 1:
                        {
                            SetStateLight(4);
                            PlaySoundMech();
                        }
                        break;
                    case 2:
                        {
                            SetStateLight(1);
                            PlaySoundMech();
                        }
                        break;
                    case 3:
                        {
                            SetStateLight(2);
                            PlaySoundMech();
                        }
                        break;
                }
            }
            else
            {
                switch (curPosLight)
                {
                    case 0:
                        {
                            SetStateLight(1);
                            PlaySoundMech();
                        }
                        break;
                    case 1:
                        {
                            SetStateLight(5);
                            PlaySoundMech();
                        }
                        break;
                    case 2:
                        {
                            SetStateLight(1);
                            PlaySoundMech();
                        }
                        break;
                    case 3:
                        {
                            SetStateLight(2);
                            PlaySoundMech();
                        }
                        break;
                    case 4:
                        {
                        }
                        break;
                    case 5:
                        {
                            SetStateLight(6);
                            // Steps between slots 5 and 6 play lamplightmove instead of a
                            // mechanical sound.
                            sor.PlayOneShot(lamplightmove);
                        }
                        break;
                }
            }
        }
        else
        {
            if (havebigbat)
            {
                switch (curPosLight)
                {
                    case 0:
                        {
                            SetStateLight(1);
                            PlaySoundMech();
                        }
                        break;
                    case 1:
                        {
                        }
                        break;
                    case 2:
                        {
                            SetStateLight(1);
                            PlaySoundMech();
                        }
                        break;
                    case 3:
                        {
                            SetStateLight(2);
                            PlaySoundMech();
                        }
                        break;
                    case 4:
                        {
                            SetStateLight(3);
                            PlaySoundMech();
                        }
                        break;
                }
            }
            else
            {
                switch (curPosLight)
                {
                    case 0:
                        {
                            SetStateLight(1);
                            PlaySoundMech();
                        }
                        break;
                    case 1:
                        {
                        }
                        break;
                    case 2:
                        {
                            SetStateLight(1);
                            PlaySoundMech();
                        }
                        break;
                    case 3:
                        {
                            SetStateLight(2);
                            PlaySoundMech();
                        }
                        break;
                    case 4:
                        {
                        }
                        break;
                    case 5:
                        {
                            SetStateLight(6);
                            sor.PlayOneShot(lamplightmove);
                        }
                        break;
                    case 6:
                        {
                            SetStateLight(3);
                            PlaySoundMech();
                        }
                        break;
                }
            }
        }
    }

    public void FlashDown()
    {
        if (curPosLight != 2)
        {
            SetStateLight(2);
            PlaySoundMech();
        }
    }
    /// <summary>
    /// Left table. On the ordinary block, 0 and 2 go to 3 and 1 goes to 2; it returns from 4 to 1
    /// with havebigbat, or from 6 to 5 and 5 to 1 without. On the final block, 0 and 2 go to 3 and
    /// 1 goes to 2; from 3 it goes to 4 with havebigbat or to 6 without, and 6 goes to 5.
    /// </summary>
    public void FlashLeft()
    {
        if (!finalblock)
        {
            if (havebigbat)
            {
                switch (curPosLight)
                {
                    case 0:
                        {
                            SetStateLight(3);
                            PlaySoundMech();
                        }
                        break;
                    case 1:
                        {
                            SetStateLight(2);
                            PlaySoundMech();
                        }
                        break;
                    case 2:
                        {
                            SetStateLight(3);
                            PlaySoundMech();
                        }
                        break;
                    case 3:
                        {
                        }
                        break;
                    case 4:
                        {
                            SetStateLight(1);
                            PlaySoundMech();
                        }
                        break;
                }
            }
            else
            {
                switch (curPosLight)
                {
                    case 0:
                        {
                            SetStateLight(3);
                            PlaySoundMech();
                        }
                        break;
                    case 1:
                        {
                            SetStateLight(2);
                            PlaySoundMech();
                        }
                        break;
                    case 2:
                        {
                            SetStateLight(3);
                            PlaySoundMech();
                        }
                        break;
                    case 3:
                        {
                        }
                        break;
                    case 4:
                        {
                        }
                        break;
                    case 5:
                        {
                            SetStateLight(1);
                            PlaySoundMech();
                        }
                        break;
                    case 6:
                        {
                            SetStateLight(5);
                            sor.PlayOneShot(lamplightmove);
                        }
                        break;
                }
            }
        }
        else
        {
            if (havebigbat)
            {
                switch (curPosLight)
                {
                    case 0:
                        {
                            SetStateLight(3);
                            PlaySoundMech();
                        }
                        break;
                    case 1:
                        {
                            SetStateLight(2);
                            PlaySoundMech();
                        }
                        break;
                    case 2:
                        {
                            SetStateLight(3);
                            PlaySoundMech();
                        }
                        break;
                    case 3:
                        {
                            SetStateLight(4);
                            PlaySoundMech();
                        }
                        break;
                    case 4:
                        {
                        }
                        break;
                }
            }
            else
            {
                switch (curPosLight)
                {
                    case 0:
                        {
                            SetStateLight(3);
                            PlaySoundMech();
                        }
                        break;
                    case 1:
                        {
                            SetStateLight(2);
                            PlaySoundMech();
                        }
                        break;
                    case 2:
                        {
                            SetStateLight(3);
                            PlaySoundMech();
                        }
                        break;
                    case 3:
                        {
                            SetStateLight(6);
                            PlaySoundMech();
                        }
                        break;
                    case 4:
                        {
                        }
                        break;
                    case 5:
                        {
                        }
                        break;
                    case 6:
                        {
                            SetStateLight(5);
                            sor.PlayOneShot(lamplightmove);
                        }
                        break;
                }
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            ExitHero();
        }
    }
    /// <summary>
    /// Undoes EnterHero and resets the hero's panel animation. ManEnd also calls it, so a release
    /// detaches the hero even while it stays inside the trigger.
    /// </summary>
    public void ExitHero()
    {
        incol = false;
        scrHero.onPult = false;
        scrHero.onPulting = false;
        scrHero.anim.SetBool("onpulting", false);
        scrHero.anim.SetBool("button", false);
        scrHero.zavodPult = null;
        animHero.SetFloat("buttonParameter", 0);
    }
}
