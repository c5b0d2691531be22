/*
 * Drops and tilts a platform once: the first trigger entry by any collider moves tran 0.5 units
 * down and sets its rotation to -10 degrees around z.
 */
using UnityEngine;

public class ControllerPlatformScript : MonoBehaviour
{
    public BoxCollider2D col;

    public Transform tran;
    float angle = -5f;
    public Transform startTransform;
    bool isDone;

    private void OnEnable()
    {
        isDone = false;
        // Only this object goes back to startTransform here; tran is not restored, and clearing
        // isDone lets it drop again.
        this.transform.position = startTransform.position;
        this.transform.rotation = startTransform.rotation;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!isDone)
        {
            isDone = true;
            tran.position = new Vector2(tran.position.x, tran.position.y - 0.5f);
            tran.rotation = Quaternion.Euler(0, 0, -10f);
        }
    }
}
