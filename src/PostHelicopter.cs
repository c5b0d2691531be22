/*
 * Restores the postman and letter on enable, using the parent and position saved in Awake.
 * GetPostmanToCopter reparents the postman under the copter and hides its shadow, and
 * PostmanTriger fires the postman's copter animation.
 */
using UnityEngine;

public class PostHelicopter : MonoBehaviour
{
    public GameObject letter;
    public GameObject postman;
    public GameObject shadowpostman;
    public Transform postparent;
    public Transform copterparent;
    public Animator animMain; 
    public Animator animPostman;

    Vector3 postmanstartpos;
    public void Awake()
    {
        postmanstartpos = postman.transform.position;
        // Overwrites any Inspector value, so OnEnable always returns the postman to its scene
        // parent.
        postparent = postman.transform.parent;
    }

    public void OnEnable()
    {
        postman.SetActive(true);
        letter.SetActive(true);
        postman.transform.parent = postparent;
        postman.transform.position = postmanstartpos;
        shadowpostman.SetActive(true);
    }

    public void GetPostmanToCopter() 
    {
        postman.transform.parent = copterparent;

        shadowpostman.SetActive(false);
    }

    public void PostmanTriger()
    {
        animPostman.SetTrigger("copter");
    } 

}
