/*
 * Flies a plane left to right across a band of heights. Each enable picks a sound, pitch, speed
 * and two colors, then places the plane at a random point in the box. Update moves it toward the
 * right edge at its own height. Within 0.5 of that point, Relaunch returns it to the left edge at
 * a new random height while keeping its speed and colors.
 */
using UnityEngine;

public class Samolet : MonoBehaviour
{
    public float speed;
    public Color[] color;
    public SpriteRenderer sprenFront,sprenWing;
    public AudioClip[] sndsam;
    public AudioSource sor;
    public Transform tr;
    public Transform limUp,limdown,left,right;
    public Vector3 start, final;
    float speedSet;
    private void Awake()
    {
        speedSet = speed;
    }
    private void OnEnable()
    {
        if (sor != null)
        {
            // Random.Range with ints excludes its upper bound, so only clips 0 and 1 can be
            // chosen.
            sor.clip = sndsam[Random.Range(0, 2)];
            sor.Play();
            sor.pitch = Random.Range(0.911f, 1.32f);
        }
        // Each enable draws the speed anew from the inspector value, within ±10% of it.
        speed = speedSet * Random.Range(0.9f, 1.1f);
        sprenFront.color = color[Random.Range(0, color.Length)];
        sprenWing.color = color[Random.Range(0, color.Length)];

        tr = GetComponent<Transform>();
        // z is kept so the flight stays at its depth, and final shares the start's y, which makes
        // the path horizontal.
        tr.position =
            new Vector3(Random.Range(left.position.x, right.position.x), Random.Range(limdown.position.y, limUp.position.y), tr.position.z);
        final = new Vector3(right.position.x, tr.position.y, tr.position.z);
    }

    public void SetParametreses()
    {
        
    }
    public void Start()
    {
        
        if (sor != null)
        {
            // The audible range grows with depth: at z 0 it is (0 + 70) * 1.55 = 108.5.
            sor.maxDistance = (tr.position.z + 70) * 1.55f;
            
        }
    }
    private void Update()
    {
        
            if(Vector2.Distance(tr.position, final) > 0.5f)
            {
                tr.position = Vector3.MoveTowards(tr.position, final, speed*Time.deltaTime);
            }
            else
            {
                Relaunch();
            }
        

    }
    public void Relaunch()
    {
        tr.position =
            new Vector3(left.position.x, Random.Range(limdown.position.y, limUp.position.y), tr.position.z);
        final = new Vector3(right.position.x, tr.position.y, tr.position.z);
    }
}
