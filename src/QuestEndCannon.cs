/*
 * Runs the cannon ending of a level. Ammo entering the trigger hides the hero and ammo, plays door
 * and loading sounds, sets the camera z offset to -30 and sets the animator's fire flag.
 * SoundRotation pulls the camera out to -50, raises its lower y limit and moves the hero onto the
 * cannon target. Fire shakes the camera and plays the shot, and EndOfLevel reports completion.
 */
using UnityEngine;

public class QuestEndCannon : MonoBehaviour
{
    public QuestMAINSCRIPT scrMain;
    public GameObject hero, ammo;
    public CameraNovem scrCam;
    public CameraShake scrCamShake;
    public BigAmmo scrAmmo;
    public Animator anim;
    public AudioSource sor;
    public AudioClip shutdoor,updownammo, canonrot, fire;
    public Transform targetCannon;
    public ParticleSystem psFire;
    /// <summary>
    /// Clearing fire on every enable lets the animator start from the unfired state whenever the
    /// object is enabled again.
    /// </summary>
    private void OnEnable()
    {
        anim.SetBool("fire", false);
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "ammo")
        {
            hero.SetActive(false);
            sor.PlayOneShot(shutdoor, 0.8f);
            sor.PlayOneShot(updownammo, 0.8f);
            scrAmmo.OnEnable();
            ammo.SetActive(false);
            scrCam._OffsetZ = -30;
            anim.SetBool("fire", true);
        }
    }

    public void SoundRotation()
    {
        sor.PlayOneShot(canonrot,1.3f);
        scrCam._OffsetZ = -50;
        scrCam.limYmin = 11;
        hero.transform.position = targetCannon.position;
    }

    public void Fire()
    {
        scrCamShake.Shake(2f, 3f);
        sor.PlayOneShot(fire,1.4f);
        psFire.Play();
    }
    
    public void EndOfLevel()
    {
        scrMain.LevelComplete();
    }
}
