/*
 * Slides the sprite along x by one scaled sprite width, in the direction of speed's sign, at
 * |speed| units per second. On arrival it jumps back to where it started and repeats.
 */
using UnityEngine;

public class CloudsMove : MonoBehaviour
{

    public SpriteRenderer spren;
    public float speed;
    
    public Transform tr;

    public Vector3 stPos;
    public Vector3 endPos;
     void Start()
     {
         tr=GetComponent<Transform>();
         stPos=tr.position;
         endPos=tr.position+new Vector3(Mathf.Sign(speed)*spren.sprite.bounds.size.x*tr.localScale.x,0,0);
     }

     void Update()
     {
         
        // Vector2.Distance ignores z; within 0.01 of the end point counts as arrived.
        if ( Vector2.Distance(tr.position,endPos)<=0.01f)
        {
            tr.position=stPos;
        }else{
            tr.position=Vector3.MoveTowards(tr.position,endPos,Mathf.Abs(speed)*Time.deltaTime);
        }
     }
}
