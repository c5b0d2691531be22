/*
 * Flickers a sprite's alpha, and optionally a light's range, every everyframe physics steps. The
 * light is off beyond 200 units from the camera. A counter in FixedUpdate triggers the flicker
 * when it equals everyframe and then resets to zero. The light is switched off on every enable and
 * lightON tracks its state. The camera transform comes from CameraNovem.init in Start.
 */
using UnityEngine;

public class LampMetro : MonoBehaviour
{
    public SpriteRenderer spRen;
    public int everyframe;
    private int evrfrm;
    public float intensMax;
    public float intensMin;
    public Light _light;
    public bool manualAlfa;
    public float min;
    public float max;
    private bool lightON;
    private Transform tr;
    private Transform trCam;

    public void Awake()
    {
        if (spRen == null)
        {
            spRen = GetComponent<SpriteRenderer>();
        }
        tr = GetComponent<Transform>();
    }
    private void OnEnable()
    {
        lightON = false;
        if (_light != null)
        {
            _light.enabled = false;
        }
    }
    private void Start()
    {
        if (CameraNovem.init != null)
        {
          trCam = CameraNovem.init.gameObject.transform;
        }
    }
    private void FixedUpdate()
    {
        evrfrm++;
        // This is an equality test: an everyframe of 3 flickers on every third physics step, and
        // values below 1 never match.
        if (evrfrm == everyframe)
        {
            if (manualAlfa)
            {
                // manualAlfa forces white with an alpha between min and max. Otherwise the current
                // colour is kept and the alpha is picked between 0.5 and 1.
                spRen.color = new Color(1, 1, 1, Random.Range(min, max));
            }
            else
            {
                spRen.color = new Color(spRen.color.r, spRen.color.g, spRen.color.b, Random.Range(0.5f, 1f));
            }
            if(_light != null)
            {
                // At exactly 200 units neither branch switches anything, so the light keeps its
                // current state.
                if(lightON)
                {
                    if (Vector2.Distance(tr.position, trCam.position) > 200)
                    {
                        _light.enabled = false;
                        lightON = false;
                    }
                    _light.range = Random.Range(intensMin, intensMax);
                }
                else
                {
                    if(Vector2.Distance(tr.position, trCam.position) < 200)
                    {
                        _light.enabled = true;
                        lightON = true;
                    }    
                }
            }
            evrfrm = 0;
        }
    }
}
