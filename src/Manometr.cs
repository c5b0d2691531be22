/*
 * Animates a gauge arrow on physics steps. Every everyframe steps it gives the sprite a random
 * alpha between 0.5 and 1 and, unless around is set, snaps the arrow to a random angle between
 * angMin and angMax; with around set, the arrow turns by aroundspeed each step.
 */
using UnityEngine;

public class Manometr : MonoBehaviour
{
    public Transform arrow;
    public bool around;public bool toright;public float aroundspeed;
    public float angMin,angMax;
    public SpriteRenderer spRen;
    public int everyframe;private int evrfrm;
    // Start is called before the first frame update
    void Start()
    {        
    }
    void FixedUpdate()
    {
        evrfrm++;
        if(evrfrm==everyframe){
            spRen.color =  new Color(1,1,1,Random.Range(0.5f,1f));
            evrfrm=0;
            if(!around)arrow.rotation=Quaternion.Euler(0,0, Random.Range(angMin,angMax) );
        }
        if(around){
            if(toright) arrow.Rotate(0,0,aroundspeed);else arrow.Rotate(0,0,-aroundspeed);
        }
    }
}
