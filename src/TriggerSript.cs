/*
 * Latches triggerEnter to true when a layer-10 object enters; only OnEnable clears it again.
 */
using UnityEngine;

public class TriggerSript : MonoBehaviour
{
    public bool triggerEnter = false;
    void Start()
    {

    }
    void OnEnable()
    {
        triggerEnter = false;
    }
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 10)
        {
            triggerEnter = true;
        }
    }
}
