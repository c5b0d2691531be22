/*
 * While onn is set, shows one wire object at a time and switches to the next every rate seconds of
 * physics time.
 */
using UnityEngine;

public class Wires : MonoBehaviour {
    public GameObject[] wires;
    public float rate;
    public int count;   
  
    public bool onn;
    public GameObject curWire;
    float tmr;

    void OnEnable () {
        for (int i=0; i<wires.Length; i++)
        {
            wires[i].SetActive(false);
        }
        wires[0].SetActive(true);
        curWire = wires[0];
    }
	public void Changing()
    {        
        curWire.SetActive(false);
        count += 1;
        if (count == wires.Length)
        {
            // Wrapping goes to 1, not 0, so wires[0] is shown only after enable; with 4 wires
            // count runs 1, 2, 3, 1.
            count = 1;
        }
           
        curWire = wires[count];
        curWire.SetActive(true);
        tmr = rate;
    }
    void FixedUpdate()
    {
        if (onn)
        {
            if (tmr <= 0) { Changing(); }
            else { tmr -= Time.fixedDeltaTime; }
        }
    }
}
