using UnityEngine;

// Attribute to add when editor should be called
[ExecuteInEditMode]

// This script requires the following components to exist on the object. This will allow
// Unity to add them if they aren't there, or let the user know they are missing.
[RequireComponent(typeof(SpriteCycle))]

public class SpriteCycleParallax : MonoBehaviour
{

    public Transform target;
    public Vector2 factor;

    private SpriteCycle spriteCicle;

    void Awake()
    {
        spriteCicle = GetComponent<SpriteCycle>();
    }

    void Start()
    {
        // Falls back to the main camera only once, in Start; a camera that appears later is not
        // picked up.
        if (!target && Camera.main)
        {
            target = Camera.main.transform;
        }
    }

    void Update()
    {
        if (target && spriteCicle)
        {

            // factor.x scales how far the strip scrolls for each unit the target moves in x.
            spriteCicle.position = target.position.x * factor.x;

            Vector3 lPosition = transform.localPosition;
            // Vertical follow moves this transform's local y directly, while horizontal follow
            // goes through the sprite cycle.
            lPosition.y = target.position.y * factor.y;
            transform.localPosition = lPosition;
        }
    }
}
