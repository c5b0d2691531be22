/*
 * Runs a scripted ride on a rotating wheel as a state machine. SetState applies each stage's
 * one-time setup: sound, camera target and damping, hero visibility and parenting, cover and door.
 * Update advances the stages by polling until the wheel rotation reaches a stop angle or the
 * camera z passes a threshold. The order is -1 idle (jumping to 0 when scrMain.stage is 0), 0
 * riding in with the hero hidden in the cab, 1 stop at 270 degrees, 2 to 4 camera pull-back, shot
 * and ride on, and 5 stop at 180 with the door open. Nothing in this class enters state 2; it
 * needs a SetState(2) call from outside.
 */
using UnityEngine;

public class EvilWheel : MonoBehaviour
{
    public SteamAchives scrAchives;
    public float delayStart;
    public float rotspeed;
    public Transform[] trs,trsIdent;
    public float ang, ang2;
    public int state;
    public MainScriptUI scrMain;
    public GameObject hero;
    public GameObject forepack;
    public Transform cab;
    public Transform camtarget,camtarget2,  camtarget3, camtargetAlt;
    public AudioSource sorWheel;
    public AudioSource sorCabine;
    public AudioClip ring;
    public ParticleSystem psShot;
    public CameraNovem scrCam;
    public CoverHouseNew scrCover;
    public Hero scrHero;
    public Animator anim;
    public BoxCollider2D collDoor;

    // Start is called before the first frame update
    void Start()
    {
        SetState(-1);
    }

    /// <summary>
    /// Invoked delayStart seconds after state 0 begins, moving the camera from the start view to
    /// the ride view.
    /// </summary>
    public void OnCamera()
    {
        scrCam.target = camtarget;
        scrCam.SetCameraParameters(-100, -100, -10000, -10000, 10000, 10000, -10000, 10000);
    }

    public void SetState(int st)
    {
        state = st;
        switch (state)
        {
            // When the stage is not 0, the wheel stays idle with the foreground hidden.
            case -1:
                forepack.SetActive(false);
                if (scrMain.stage == 0)
                {
                    SetState(0);
                }
                break;
            case 0:
                sorWheel.Play();
                forepack.SetActive(true);
                collDoor.enabled = true;
                // The hero rides along as a hidden child of the cab until state 5 unparents it.
                hero.gameObject.SetActive(false);
                hero.transform.SetParent(cab);
                scrCam.target = camtarget3;
                scrCam.SetCameraParameters(-1000, -1000, -10000, -10000, 10000, 10000, -10000, 10000);
                scrCam.damping = 10;
                // The camera is snapped to the start target at z -1000, so damping only acts after
                // this jump.
                scrCam.transform.position = new Vector3(camtarget3.position.x, camtarget3.position.y, -1000f);
                Invoke("OnCamera", delayStart);
                // A rotation of -30 reads back as 330 through eulerAngles, so Update turns the
                // wheel down from 330 toward ang and stops once it reaches 270.01.
                trs[0].rotation = Quaternion.Euler(0, 0, -30f);
                trs[1].rotation = Quaternion.Euler(0, 0, -30f);
                trs[2].rotation = Quaternion.Euler(0, 0, -30f);
                scrCover.enabled = false;
                // Objects in trsIdent are reset to world identity after each wheel rotation so
                // they stay upright instead of inheriting the wheel's turn.
                foreach(Transform tr in trsIdent)
                {
                    tr.rotation = Quaternion.identity;
                }
                break;
            case 1:
                sorWheel.Stop();
                sorCabine.PlayOneShot(ring);
                forepack.SetActive(false);
                scrCover.enabled = true;
                scrCover.transition = true;
                scrCover.inside = true;
                hero.gameObject.SetActive(true);
                scrCam.damping = 0.7f;
                // Snaps to exactly 270 because Update stops within 0.01 degrees of it.
                trs[0].rotation = Quaternion.Euler(0, 0, 270);
                trs[1].rotation = Quaternion.Euler(0, 0, 270);
                trs[2].rotation = Quaternion.Euler(0, 0, 270);
                foreach (Transform tr in trsIdent)
                {
                    tr.rotation = Quaternion.identity;
                }
                break;
            case 2:
                sorCabine.PlayOneShot(ring);
                forepack.SetActive(true);
                // Player control stays off while the camera pulls back; state 5 turns it back on.
                scrHero.enabled = false;
                scrCover.transition = true;
                scrCover.inside = false;
                scrCam.target = camtarget3;
                scrCam.SetCameraParameters(-1000, -1000, -10000, -10000, 10000, 10000, -10000, 10000);
                scrCam.damping = 3;
                break;
            case 3:
                sorCabine.Play();
                psShot.Play();
                CameraShake.Shake(3, 5, CameraShake.ShakeMode.XY);
                if (scrAchives != null)
                    scrAchives.SetAchive();
                break;
            case 4:
                sorWheel.Play();
                scrCam.SetCameraParameters(-70, -70, -10000, -10000, 10000, 10000, -10000, 10000);
                scrCam.target = camtarget2;
                scrCam.damping = 4;
                break;
            case 5:                
                hero.transform.SetParent(null);
                sorCabine.PlayOneShot(ring);
                sorWheel.Stop();
                forepack.SetActive(false);
                scrHero.enabled = true;
                scrCover.transition = true;
                scrCover.inside = true;
                // The door opens and its collider is disabled so the hero can leave the cab.
                anim.SetBool("open", true);
                collDoor.enabled = false;
                scrCam.SetCameraParameters(-35, -50, -10000, -10000, 10000, 10000, -10000, 10000);
                scrCam.damping = 0.7f;
                trs[0].rotation = Quaternion.Euler(0, 0, 180);
                trs[1].rotation = Quaternion.Euler(0, 0, 180);
                trs[2].rotation = Quaternion.Euler(0, 0, 180);
                foreach (Transform tr in trsIdent)
                {
                    tr.rotation = Quaternion.identity;
                }
                break;
        }        
    }

    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
            case 0:
                // Only trs[0] is tested; the other two start at the same angle and move at the
                // same rate, so they arrive together.
                if (trs[0].rotation.eulerAngles.z <= 270.01f)
                {
                    SetState(1);
                }
                else
                {
                    // MoveTowards caps each step at rotspeed*deltaTime degrees. For example,
                    // rotspeed 20 at 50 fps turns 0.4 degrees per frame, so going from 330 to 270
                    // takes 150 frames. ang must be at or below 270.01 for this leg to end.
                    trs[0].rotation = Quaternion.Euler(0, 0, Mathf.MoveTowards(trs[0].rotation.eulerAngles.z, ang, rotspeed * Time.deltaTime));
                    trs[1].rotation = Quaternion.Euler(0, 0, Mathf.MoveTowards(trs[1].rotation.eulerAngles.z, ang, rotspeed * Time.deltaTime));
                    trs[2].rotation = Quaternion.Euler(0, 0, Mathf.MoveTowards(trs[2].rotation.eulerAngles.z, ang, rotspeed * Time.deltaTime));
                    foreach (Transform tr in trsIdent)
                    {
                        tr.rotation = Quaternion.identity;
                    }
                }
                break;
            case 2:
                // Moves on to state 3 once the camera z drops below -900, then to state 4 once it
                // drops below -990.
                if(scrCam.transform.position.z < -900)
                {
                    SetState(3);
                }
                break;
            case 3:
                if (scrCam.transform.position.z < -990)
                {
                    SetState(4);
                }
                break;
            case 4:
                if (trs[0].rotation.eulerAngles.z <= 180.01f)
                {
                    SetState(5);
                }
                else
                {
                    // The second leg turns at twice rotspeed toward ang2 and ends at 180.01, so
                    // ang2 must be at or below that value.
                    trs[0].rotation = Quaternion.Euler(0, 0, Mathf.MoveTowards(trs[0].rotation.eulerAngles.z, ang2, 2*rotspeed * Time.deltaTime));
                    trs[1].rotation = Quaternion.Euler(0, 0, Mathf.MoveTowards(trs[1].rotation.eulerAngles.z, ang2, 2*rotspeed * Time.deltaTime));
                    trs[2].rotation = Quaternion.Euler(0, 0, Mathf.MoveTowards(trs[2].rotation.eulerAngles.z, ang2, 2*rotspeed * Time.deltaTime));
                    foreach (Transform tr in trsIdent)
                    {
                        tr.rotation = Quaternion.identity;
                    }
                }
                break;
        }
    }
}
