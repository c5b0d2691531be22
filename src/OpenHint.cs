/*
 * Sets the hint number and opens the hint cloud the first time the player enters, also switching
 * on objToAct if set; re-enabling allows one more showing.
 */
using UnityEngine;

public class OpenHint : MonoBehaviour
{
    public int numofhint;
    public MainScriptUI scrMain;
    bool getted;
    public GameObject objToAct;

    private void OnEnable()
    {
        getted = false;
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!getted && collision.CompareTag("Player"))
        {
            Hero.instHint.numOfHint = numofhint;
            scrMain.JustOpenHintCloud();
            if(objToAct != null)
            {
                if (!objToAct.activeInHierarchy)
                {
                    objToAct.SetActive(true);
                }
            }
            getted = true;
        }
    }
}
