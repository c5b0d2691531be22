/*
 * Runs a broken TV that takes part in a tutorial held in Cat1scene.inst.tutorstate. Until it is
 * fixed it sparks and crackles at random intervals. Holding a "key" collider in it for
 * timerFixxKey seconds fixes it, and after that countStrikeHam hits from a "ham" collider restore
 * it. Touching it with a "hand" cycles channels 0 to 4: each of 1 to 4 lights one green marker and
 * plays a real clip once restored, or noise before that. Tutorial steps 1 to 3 and 5 are advanced
 * from here, and hint objects go1 to go3 are shown one at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class TV1scene : MonoBehaviour
{
    public GameObject cloud;
    public SpriteRenderer spRen;
    public Sprite spr1;
    public Sprite spr2;
    public Sprite spr3;
    public GameObject go1;
    public GameObject go2;
    public GameObject go3;
    public Animator anim;
    public AudioSource sor;
    public AudioClip elektro;
    public AudioClip noise;
    public AudioClip roachmusic;
    public AudioClip cannonfodder;
    public AudioClip molotIron;
    public AudioClip button;
    public AudioClip newsAprilTalk;
    public AudioClip settingNoise;
    public AudioClip bell;
    public bool restored;
    public bool fixxxed;
    public int chanel;
    public int repair;
    public GameObject broken;
    public ParticleSystem psSparks;
    public ParticleSystem psFlareSmoke;
    float timer;
    float timerFix;
    int hammerHits;
    public GameObject[] green;
    public Image imgRoundKey;
    public Image imgRoundHam;
    public GameObject canvazKey;
    public GameObject canvazHam;
    public float timerFixxKey;
    public int countStrikeHam;

    private void OnEnable()
    {
        cloud.SetActive(false);
        go1.SetActive(true);
        go2.SetActive(false);
        go3.SetActive(false);
        imgRoundKey.fillAmount = 0;
        imgRoundHam.fillAmount = 0;
        hammerHits = 0;
        timerFix = 0;
        psFlareSmoke.Play();
        fixxxed = false;
        restored = false;
        anim.SetFloat("Repaired", 0);
        canvazKey.SetActive(false);
        canvazHam.SetActive(false);
        broken.SetActive(true);
        anim.SetFloat("Channel", 0);
        sor.Stop();
        chanel = 0;
        foreach (var x in green)
        {
            x.SetActive(false);
        }
    }

    void Update()
    {
        // The tutorial step from 1 to 2 waits for the CamDist button, and the first hint bubble is
        // shown.
        if (Cat1scene.inst.tutorstate == 1)
        {
            if (Input.GetButtonDown("CamDist"))
            {
                Cat1scene.inst.ChangeTutorState(2);
                cloud.SetActive(true);
                go1.SetActive(true);
                go2.SetActive(false);
                go3.SetActive(false);
            }
        }

        if (!fixxxed)
        {
            if (timer <= 0)
            {
                psSparks.Play();
                sor.PlayOneShot(elektro);
                // Float Random.Range, so sparks fire every 1 to 2.5 seconds until the key repair
                // finishes.
                timer = Random.Range(1f, 2.5f);
            }
            else
            {
                timer -= Time.deltaTime;
            }
        }
    }
    
    public void ChangeChannel()
    {
        switch (chanel)
        {
            case 0:
                if (restored)
                {
                    anim.SetFloat("Channel", 1);
                    sor.clip = newsAprilTalk;
                    sor.Play();
                }
                else
                {
                    anim.SetFloat("Channel", 1);
                    sor.clip = noise;
                    sor.Play();
                }
                chanel = 1;
                // green is indexed by channel minus one, so it needs at least four entries;
                // channel 1 only lights green[0], while channels 2 to 4 also turn off the previous
                // marker.
                green[chanel - 1].SetActive(true);
                break;
            case 1:
                if (restored)
                {
                    anim.SetFloat("Channel", 2);
                    sor.clip = roachmusic;
                    sor.Play();
                }
                else
                {
                    anim.SetFloat("Channel", 2);
                    sor.clip = noise;
                    sor.Play();
                }
                chanel = 2;
                green[chanel - 1].SetActive(true);
                green[chanel - 2].SetActive(false);
                break;
            case 2:
                if (restored)
                {
                    anim.SetFloat("Channel", 3);
                    sor.clip = cannonfodder;
                    sor.Play();
                }
                else
                {
                    anim.SetFloat("Channel", 3);
                    sor.clip = noise;
                    sor.Play();
                }
                chanel = 3;
                green[chanel - 1].SetActive(true);
                green[chanel - 2].SetActive(false);
                break;
            case 3:
                if (restored)
                {
                    anim.SetFloat("Channel", 4);
                    sor.clip = settingNoise;
                    sor.Play();
                }
                else
                {
                    anim.SetFloat("Channel", 4);
                    sor.clip = noise;
                    sor.Play();
                }
                chanel = 4;
                green[chanel - 1].SetActive(true);
                green[chanel - 2].SetActive(false);
                break;
            // Channel 4 wraps to 0: the screen goes blank, sound stops and the last marker goes
            // out.
            case 4:
                anim.SetFloat("Channel", 0);
                sor.Stop();
                green[chanel - 1].SetActive(false);
                chanel = 0;
                break;

        }
    }
    /// <summary>
    /// Shows the third hint bubble; nothing in this class calls it.
    /// </summary>
    public void Set3RdSpriteHint()
    {
        go1.SetActive(false);
        go2.SetActive(false);
        go3.SetActive(true);
        cloud.SetActive(true);
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "hand")
        {
            ChangeChannel();
            // A hand touch during tutorial step 2 changes channel and also moves the tutorial to
            // step 3 with the second hint.
            if (Cat1scene.inst.tutorstate == 2)
            {
                go1.SetActive(false);
                go2.SetActive(true);
                go3.SetActive(false);
                cloud.SetActive(true);
                Cat1scene.inst.ChangeTutorState(3);
            }
        }
        if (collision.tag == "key" && !fixxxed)
        {
            // The key canvas stays up after the fix completes until the key leaves, since
            // OnTriggerExit2D closes it.
            canvazKey.SetActive(true);
        }
        if (collision.tag == "ham")
        {
            // The hammer clang plays on every hit, even when the hit does not count.
            sor.PlayOneShot(molotIron);
        }
        // Hits count only after the key repair and before restoration.
        if (collision.tag == "ham" && !restored && fixxxed)
        {
            canvazHam.SetActive(true);
            hammerHits += 1;
            if (hammerHits >= countStrikeHam)
            {
                imgRoundHam.fillAmount = 1;
                broken.SetActive(false);
                anim.SetFloat("Repaired", 1);
                canvazHam.SetActive(false);
                sor.PlayOneShot(bell);
                cloud.SetActive(false);
                Cat1scene.inst.ChangeTutorState(5);
                restored = true;

                // On a non-zero channel the TV advances one channel so the now-restored clip
                // plays; for example channel 2 with noise becomes channel 3 with cannonfodder,
                // while channel 4 wraps to 0 and switches off.
                if (chanel != 0)
                {
                    ChangeChannel();
                }
            }
            else
            {
                // Float division; for example 2 of 5 hits fills 0.4.
                imgRoundHam.fillAmount = (float)hammerHits / (float)countStrikeHam;
            }
        }
    }
    
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "key" && !fixxxed)
        {
            // The check runs before the increment, so fixing completes on the first stay call
            // after timerFix reaches timerFixxKey.
            if (timerFix >= timerFixxKey)
            {
                psFlareSmoke.Stop();
                sor.PlayOneShot(bell);
                fixxxed = true;
            }
            else
            {
                imgRoundKey.fillAmount = timerFix / timerFixxKey;
                timerFix += Time.deltaTime;
            }
        }
    }
    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "key" && canvazKey.activeInHierarchy)
        {
            canvazKey.SetActive(false);
        }
    }
}
