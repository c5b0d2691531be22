/*
 * Makes a wire alternate between a brief live phase and a longer dark phase. ChangeSet flips the
 * phase and sets its duration; while the wire is live, Update swaps in a random sprite shape every
 * frame for a flickering look. A player touching the dark wire switches it on at once and plays
 * sparks at the contact point.
 */
using UnityEngine.U2D;
using UnityEngine;

public class ElectroWire : MonoBehaviour
{
    public SpriteShape[] shape;
    public SpriteShapeController shapecontr;
    public SpriteShapeRenderer spshRen;
    public float duration;
    public float tmr;
    public bool flashing;
    public AudioSource sor;
    public ParticleSystem psElektro;

    private void Awake()
    {
        spshRen = shapecontr.gameObject.GetComponent<SpriteShapeRenderer>();
        spshRen.enabled = false;
    }

    public void ChangeSet()
    {        
        // flashing true means live. Turning off gives a dark phase of 1 to 4.01 s; turning on
        // plays the sound and lasts 0.1 to 1 s.
        if (flashing)
        {
            shapecontr.enabled = false;
            spshRen.enabled = false;
            tmr = Random.Range(1f, 4.01f);
        }
        else
        {
            shapecontr.enabled = true;
            spshRen.enabled = true;
            sor.Play();
            tmr = Random.Range(0.1f, 1f);
        }
        flashing = !flashing;
    }
	
	void Update () {
        if (tmr <=0)
        {
            ChangeSet();
        }
        else
        {
            tmr -= Time.deltaTime;
            if (flashing){  shapecontr.spriteShape = shape[Random.Range(0, shape.Length)]; }
        }
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && !flashing)
        {
            flashing = false;
            ChangeSet();
            if (psElektro != null)
            {
                psElektro.transform.position = collision.contacts[0].point;
                psElektro.Play();
            }
        }
    }
}
