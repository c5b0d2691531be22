/*
 * A camera that Queue_Breaking puts in a broken state with damage sprite, particles and sounds.
 * While it is broken, a key held in the trigger fills a round image. At full, the damage is
 * cleared and Queue_Fixed sets the queue script's works flag. The other public methods start and
 * stop movement sounds and animation flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZavodStartCamera : MonoBehaviour {
    public Animator anim;
    public bool broken;
    public ParticleSystem ps, ps2;
    public GameObject sprBrake;
    public GameObject canvazKey;
    public AudioSource sorCam, sorWalBox, sorElektroBox;
    public AudioClip sndCamMove, sndCamBrake, sndExplode;
    public Image imgRoundKey;
    public float speed;
    public CheckPointFactoryControllerScript scrQue; 


	public void OnEnable () {
        imgRoundKey.fillAmount = 0;
        canvazKey.SetActive(false);
        broken = false;
        ps.Stop();
        ps2.Stop();
        sprBrake.SetActive(false);
        sorCam.Stop();
        sorElektroBox.Stop();
        sorWalBox.Stop();
    }
    public void OnTriggerEnter2D(Collider2D co)
    {
        if (co.CompareTag("key") && broken)
        {
            canvazKey.SetActive(true);
        }
    }
    public void OnTriggerStay2D(Collider2D co)
    {
        if (co.CompareTag("key") && broken)
        {
            if (imgRoundKey.fillAmount < 1)
            {
                // Each physics contact step adds speed times the step; with speed 0.5 the fill
                // needs 2 s of contact.
                imgRoundKey.fillAmount += speed * Time.deltaTime;
            }
            else
            {
                anim.SetBool("broken", false);
                ps.Stop();
                ps2.Stop();
                sprBrake.SetActive(false);
                canvazKey.SetActive(false);
                Queue_Fixed();
                sorElektroBox.Stop();
                broken = false;
            }
        }        
    }
    public void OnTriggerExit2D(Collider2D co)
    {
        if (co.CompareTag("key"))
        {
            // Leaving only hides the canvas; the fill keeps its value, so the next contact resumes
            // from it.
            canvazKey.SetActive(false);
        }
    }
    public void SoundCamMove()
    {
        sorCam.PlayOneShot(sndCamMove);
    }
    public void StartMoveAnim()
    {
        sorCam.Play();
    }
    public void StopMoveAnim()
    {
        sorCam.Stop();
    }
    public void SoundGreenLight()
    {
        sorWalBox.Play();
    }
    public void Queue_Breaking()
    {
        sprBrake.SetActive(true);
        // The move loop is stopped before the break one-shot, and the electric box starts its own
        // clip under the explosion.
        sorCam.Stop(); sorCam.PlayOneShot(sndCamBrake);
        sorElektroBox.Play(); sorElektroBox.PlayOneShot(sndExplode);
        ps.Play();
        ps2.Play();
        anim.SetBool("broken",true);
        broken = true;
    }
    public void Queue_StartMoving()
    {
        anim.SetTrigger("go");
    }
    public void Queue_Fixed()
    {
        scrQue.works = true;
    }
    public void StopCameraMove()
    {
        anim.SetBool("move", false);
    }
    public void StartCameraMove()
    {
        anim.SetBool("move", true);
    }
}
