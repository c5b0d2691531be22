/*
 * Drives a wire that a tagged hand toggles between hanging down and connected, plus a battery
 * gauge that charges in FixedUpdate while loading and connected and drains otherwise. Each toggle
 * swaps sprites, colliders and layer, and a 0.35 s cooldown stops continued contact from flipping
 * it straight back. When the gauge fills, it locks as loaded, enables boxMain and sends state 2 to
 * ZavodTramDED. The last instance to wake is exposed through init, and OnEnable resets it to
 * disconnected and empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZavorTramWire : MonoBehaviour
{
    public bool connected;
    public bool loading;
    public bool loaded;
    public GameObject sprWireDown;
    public GameObject sprWireConnected;
    public BoxCollider2D boxcol;
    public BoxCollider2D boxtrig;
    public BoxCollider2D boxMain;
    public Image imgBattery;
    public float loadspeed;
    public AudioSource sor;
    public AudioSource sorGul;
    float timer;
    bool cantouch;
    public AudioClip sndWireConnect;
    public static ZavorTramWire init;
    private void Awake()
    {
        init = this;
    }
    private void OnEnable()
    {
        loading = false;
        loaded = false;
        connected = false;
        sprWireDown.SetActive(true);
        sprWireConnected.SetActive(false);
        boxcol.enabled = true;
        boxtrig.enabled = false;
        imgBattery.fillAmount = 0;
        // Pitch follows the gauge at twice its fill, running from 0 when empty to 2 when full.
        sorGul.pitch = imgBattery.fillAmount * 2;
        gameObject.layer = 8;
        cantouch = true;
        boxMain.enabled = false;
    }
    private void OnTriggerEnter2D(Collider2D co)
    {
        if (co.CompareTag("hand"))
        {
            if (cantouch)
                ConnectionOnOFF();
        }
    }
    public void ConnectionOnOFF()
    {
        cantouch = false;
        // Cooldown in seconds; FixedUpdate counts it down and then allows touching again.
        timer = .35f;
        sor.PlayOneShot(sndWireConnect);
        if (connected)
        {
            gameObject.layer = 8;
            connected = false;
            sprWireDown.SetActive(true);
            sprWireConnected.SetActive(false);
            boxcol.enabled = true;
            boxtrig.enabled = false;
           

        }
        else
        {
            // When connected, the wire moves to layer 0 and uses its trigger instead of its solid
            // collider; disconnecting restores layer 8 and the solid collider.
            gameObject.layer = 0;
            connected = true;
            sprWireDown.SetActive(false);
            sprWireConnected.SetActive(true);
            boxcol.enabled = false;
            boxtrig.enabled = true;
           

        }

    }
    public void FinishLoad()
    {
        ZavodTramDED.init.SetState(2);
        boxMain.enabled = true;
    }
    private void FixedUpdate()
    {
        if (!cantouch)
        {
            if (timer <= 0)
            {
                cantouch = true;
            }
            else
                timer -= Time.fixedDeltaTime;

        }
        if (!loaded)
        {
            if (loading)
            {
                if (connected)
                {

                    // A full gauge is detected on the step after the fill reaches 1; with
                    // loadspeed 0.5 and a 0.02 s step, charging takes about 100 steps.
                    if (imgBattery.fillAmount >= 1)
                    {
                        imgBattery.fillAmount = 1;
                        loaded = true;
                        FinishLoad();
                    }
                    else {
                        imgBattery.fillAmount += Time.fixedDeltaTime * loadspeed;
                        sorGul.pitch = imgBattery.fillAmount * 2;
                    }
                        
                }
                else
                {
                    if(imgBattery.fillAmount > 0)
                    {
                        imgBattery.fillAmount -=  Time.fixedDeltaTime * loadspeed;
                       
                        sorGul.pitch = imgBattery.fillAmount * 2;
                    }
                        
                }
            }
            else
            {
                if (imgBattery.fillAmount > 0)
                {
                    imgBattery.fillAmount -=  Time.fixedDeltaTime * loadspeed;

                    sorGul.pitch = imgBattery.fillAmount * 2;
                }
            }
        }
        
            

    }
}
