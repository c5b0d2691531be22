/*
 * A console button whose lamp Cheking lights in a colour for cabin states 3, 4 and 5 and OffLight
 * puts out. While the lamp is lit (ready), a "hand" touch calls scrCabMain.PushThePultButton. In
 * cabin state 4 the two methods also switch animNain's "ekran" value between 2 and 1, together
 * with the matching radar sound.
 */
using UnityEngine;

public class CabinePULT : MonoBehaviour
{
    public SpriteRenderer spren;
    public bool ready;
    public CABIN_GUN scrCabMain;
    public int everyframe;
    int evrfrm;
    public bool perfo;
    public AudioSource sor;
    public bool reddy1;
    public bool reddy2;
    public bool reddy3;
    public Animator animNain;

    private void OnEnable()
    {
        spren.enabled = false;
        perfo = false;
    }

    public void OffLight()
    {
        spren.enabled = false;
        ready = false;
        if (scrCabMain.state == 4)
        {
            animNain.SetInteger("ekran", 1);
            scrCabMain.SetRadarSnd(1); 
        }
    }

    public void Cheking(int num)
    {

        switch (num)
        {
            // num is the cabin state the calling panel serves: 3 gives red, 4 yellow and 5 green,
            // and any other value changes nothing.
            case 3:
                spren.enabled = true;
                spren.color = Color.red;
                sor.Play();
                ready = true;
                break;
            case 4:
                spren.enabled = true;
                spren.color = Color.yellow;
                sor.Play();
                ready = true;
                if (scrCabMain.state == 4)
                {
                    animNain.SetInteger("ekran", 2);
                    scrCabMain.SetRadarSnd(2);
                }
                    break;
            case 5:
                spren.enabled = true;
                spren.color = Color.green;
                sor.Play();
                ready = true;
                break;
            default:
                break;
        }
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("hand") && ready)
        {
            scrCabMain.PushThePultButton();
        }
    }

    void FixedUpdate()
    {
        if (ready)
        {
            // The counter advances only while ready, so an interrupted flicker cycle resumes where
            // it stopped.
            evrfrm++;
            if (evrfrm == everyframe)
            {
                spren.color = new Color(spren.color.r, spren.color.g, spren.color.b, Random.Range(0.65f, 1f));
                evrfrm = 0;
            }
        }
    }
}
