/*
 * Animates a flickering TV face with three independent timers ticked in FixedUpdate: the mouth
 * opens briefly, the eyes blink and the face alternates between normal and 2.4 times scale. Every
 * everyframe physics steps all renderers in spRen share a new random alpha from 0.6 to 1.
 */
using UnityEngine;

public class TVPresident : MonoBehaviour
{
    public SpriteRenderer[] spRen;
    public SpriteRenderer sprenUpFace;
    public SpriteRenderer sprenDownFace;
    public Sprite spEyes;
    public Sprite spEyesShut;
    public Sprite spRot;
    public Sprite spRotOpen;
    public int everyframe;
    int evrfrm;
    public Transform face;
    public float y0;
    public float y1;
    public float tmr;
    public float tmrBlink;
    public float tmrSize;
    public bool down;
    public bool blink;
    public bool big;

    void Start()
    {
        
    }

    void Mouth()
    {
        if (down)
        {
            sprenDownFace.sprite = spRot;
            // Closed mouth is held 0.04 to 0.4 seconds, then open for a fixed 0.07, giving a
            // talking flutter.
            tmr = Random.Range(0.04f, 0.4f);
        }
        else
        {
            sprenDownFace.sprite = spRotOpen;
            tmr = 0.07f;
        }
        down = !down;
    }
    void Blinking()
    {
        if (blink)
        {
            sprenUpFace.sprite = spEyes;
            // Eyes stay open 1.04 to 5.4 seconds, then shut for 0.1.
            tmrBlink = Random.Range(1.04f, 5.4f);
        }
        else
        {
            sprenUpFace.sprite = spEyesShut;
            tmrBlink = 0.1f;
        }
        blink = !blink;
    }

    void ChangeSize()
    {
        if (big)
        {
            face.localScale = Vector3.one * 2.4f;
        }
        else
        {
            face.localScale = Vector3.one;
        }
        // Either size is held 3.04 to 10.4 seconds before switching.
        tmrSize = Random.Range(3.04f, 10.4f);
        big = !big;
    }

    void FixedUpdate()
    {
        if (tmr <= 0)
        {
            Mouth();
        }
        else
        {
            tmr -= Time.fixedDeltaTime;
        }


        if (tmrBlink <= 0)
        {
            Blinking();
        }
        else
        {
            tmrBlink -= Time.fixedDeltaTime;
        }


        if (tmrSize<=0)
        {
            ChangeSize();
        }
        else
        {
            tmrSize -= Time.fixedDeltaTime;
        }
        evrfrm++;
        // The counter is incremented before the check, so everyframe 3 flickers on every third
        // step; 0 or below never matches and no flicker happens.
        if (evrfrm == everyframe)
        {
            float alfa = Random.Range(0.6f, 1);
            foreach (var x in spRen)
            {
                x.color = new Color(1, 1, 1, alfa);
            }
            evrfrm = 0;
        }
    }
}
