/*
 * One component serves as a gate button, a four-gate controller or a single gate. A button with
 * mainscr set passes its bool mask to the controller, which plays the selected gates' sounds and
 * slides those gates for a 0.5 s window. When the window ends, each selected gate flips its target
 * side. A single gate rises to trUp and then stops its sound. The loops read exactly four entries,
 * so each array needs at least four.
 */
using UnityEngine;

public class Under_Gates : MonoBehaviour
{
    public bool main, single;//главный и одиночный
    public Animator animBut;
    public bool[] numsTransf;//массив, в котором 4 ворот (изначально с фождением вниз)
    public bool[] posesLock;//ворота в открытой или закрытой позиции

    public Under_Gates mainscr;//скрипт главных ворот

    public Transform[] trGates;//массив из 4 трансформов ворот
    public Transform[] limleft, limright;//массив левых и правых 4 трансформов имитаций ворот 
    public AudioSource sorself;//звук для главных ворот
    public AudioSource[] sors;//массив из 4 аудиосорсов ворот
    public float speed;

    public float tmr;

    public bool works;//работают ли ворота



    //для одиночных ворот

    public bool singleworks;

    public Transform trSingleGate, trDown, trUp;

    private void OnEnable()
    {
        // Gates start at limright with posesLock true, so the first activation sends them toward
        // limleft. An empty trGates skips this step for single-gate objects.
        if (trGates.Length != 0)
        {
            for (int a = 0; a < 4; a++)
            {
                trGates[a].position = limright[a].position;
                posesLock[a] = true;
            }
        }
        if (single)
        {
            trSingleGate.position = trDown.position;
        }
        singleworks = false;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.CompareTag("hand"))
        {
            sorself.Play();
            animBut.SetTrigger("go");
            if(mainscr!=null)
            {
                mainscr.SetSets(numsTransf);
                // The controller now holds the button's own array object, not a copy.
                mainscr.numsTransf = numsTransf;
                mainscr.works = true;
                // Pressing again during the window restarts it with the new mask; posesLock flips
                // only when the timer runs out.
                mainscr.tmr = 0.5f;
            }
            if(single)
            {
                singleworks = true;
                sors[0].Play();
            }
        }
    }

    public void SetSets(bool[] _nums)
    {
        for (int a = 0; a < 4; a++)
        {
            if(_nums[a])
            {
                sors[a].Play();
            }
        }
    }

    void FixedUpdate()
    {
        if(works)
        {
            for (int a = 0; a < 4; a++)
            {
                if (numsTransf[a])
                {
                    if (posesLock[a])
                    {
                        // Gates move only during the window. With speed 10 and a 0.02 s fixed
                        // step, each step covers 0.2 units, or about 5 units in 0.5 s. A gate that
                        // is farther away stops short but still flips.
                        trGates[a].position = Vector3.MoveTowards(trGates[a].position, limleft[a].position, speed * Time.fixedDeltaTime);
                    }
                    else
                    {

                        trGates[a].position = Vector3.MoveTowards(trGates[a].position, limright[a].position, speed * Time.fixedDeltaTime);
                    }
                }
            }
            if (tmr > 0)
                tmr -= Time.fixedDeltaTime;
            else
            {
                for (int a = 0; a < 4; a++)
                {
                    if (numsTransf[a])
                    {
                        posesLock[a] = !posesLock[a];
                    }
                }
                works = false;
            }
        }

        if(singleworks)
        {
            // Within 0.1 of trUp, the gate snaps the rest of the way and ends the motion.
            if(trUp.position.y-0.1f > trSingleGate.position.y)
            {
                trSingleGate.position = Vector3.MoveTowards(trSingleGate.position, trUp.position, speed * Time.fixedDeltaTime);
            }
            else
            {
                trSingleGate.position = trUp.position;
                sors[0].Stop();
                singleworks = false;
            }
        }
    }
}
