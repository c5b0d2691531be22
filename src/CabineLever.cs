/*
 * A lever that a "hand" touch pulls only while scrPan is on and scrCabMain is in state 2. Pulling
 * it moves the cabin to state 3 and turns the light from red to green. A touch in any later state
 * only plays sndtrk, and FixedUpdate flickers the light's alpha every everyframe ticks.
 */
using UnityEngine;

public class CabineLever : MonoBehaviour
{
    public SpriteRenderer sprenLever;
    public SpriteRenderer sprenLight;
    public int everyframe;
    int evrfrm;
    public CabinePanel scrPan;
    public CABIN_GUN scrCabMain;
    public AudioClip sndLever;
    public AudioClip sndtrk;
    public AudioSource sor;

    public void OnEnable()
    {
        sprenLight.color = Color.red;
        // flipY true is the unpulled look, restored on enable together with the red light.
        sprenLever.flipY = true;
    }

    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("hand"))
        {            
            if (scrPan.onn && scrCabMain.state == 2)
            {
                sor.PlayOneShot(sndLever);
                scrCabMain.SetState(3);
                sprenLight.color = Color.green;
                sprenLever.flipY = false;
            }
            else if(scrCabMain.state > 1)
            {
                sor.PlayOneShot(sndtrk);
            }
        }
    }

    public void FixedUpdate()
    {
        evrfrm++;
        if (evrfrm == everyframe)
        {
            sprenLight.color = new Color(sprenLight.color.r, sprenLight.color.g, sprenLight.color.b, Random.Range(0.65f, 1f));            
            evrfrm = 0;
        }
    }
}
