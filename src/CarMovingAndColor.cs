/*
 * Once an object tagged "herotrig" enters the trigger, switches the cars on one by one, each
 * `timer` seconds after the last, until all are active. When that object leaves, every car is
 * hidden and the sequence stops. OnEnable resets the count and hides all cars.
 */
using UnityEngine;

public class CarMovingAndColor : MonoBehaviour
{
    public GameObject[] cars;

    public float timer;
    private float _tmr;
    private int cnt;
    public bool onn;

    public Color[] colors_00;
    public Color[] colors_01;
    public Color[] colors_02;
    public Color[] colors_03;
    public Color[] colors_04;
    public Color[] colors_05;
    public Color[] colors_06;
    public Color[] colors_07;
    public Color[] colors_08;
    public Color[] colors_09;
    public Color[] colors_10;

    void OnEnable()
    {
        cnt = 0;
        onn = false;
        foreach (var item in cars)
        {
            item.SetActive(false);
        }
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        // The onn check means re-entering while the sequence is running does not restart it.
        if (collision.CompareTag("herotrig")&& onn==false) 
        {
            onn=true;
            cnt=0;
            Debug.Log("ONNNNNN");
        }
        
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("herotrig")) 
        {
            onn=false;
            foreach (var item in cars)
            {
                item.SetActive(false);
            }
            Debug.Log("OFFFFFFF");
        }
    }

    void Update()
    {
        if (onn)
        {
            if (cnt<cars.Length)
            {
                 // _tmr is never reset on entry. The first car therefore appears at once on the
                 // first run (the default is 0), but after a later entry it waits for whatever
                 // _tmr was left holding.
                 if (_tmr<=0)
                {
                    cars[cnt].SetActive(true);
                    cnt++;
                    _tmr=timer;
                }
                else
                {
                    _tmr-=Time.deltaTime;
                }
            }
        }
    }
}
