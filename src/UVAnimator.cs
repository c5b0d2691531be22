using UnityEngine;

public class UVAnimator : MonoBehaviour
{

    public float USpeed;
    public float VSpeed;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 offset = GetComponent<Renderer>().material.mainTextureOffset + new Vector2(USpeed * Time.deltaTime, VSpeed * Time.deltaTime);
        // Wraps the offset into (-1, 1); C# % keeps the sign, so negative speeds give negative
        // offsets.
        offset.x = offset.x % 1.0f;
        offset.y = offset.y % 1.0f;
        GetComponent<Renderer>().material.mainTextureOffset = offset;
    }
}
