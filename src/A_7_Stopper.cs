/*
 * SoundsPlay fires a fixed set of audio changes on one AudioSource. A_7_Stopper is a
 * trigger-driven brake that catches a train and later releases it. When the train's object enters
 * the trigger, SetLocked freezes the train's Rigidbody2D, switches colliders, tells the war-train
 * and lift scripts, and starts raising the braker transforms. SetFree makes the train dynamic
 * again and starts lowering them. Update moves the brakers a little each frame until they reach
 * the limit markers, then stops the looping sounds. OnEnable resets every flag and position, so
 * the stopper can be reused.
 */
using UnityEngine;

public class SoundsPlay : MonoBehaviour
{
    public AudioSource sor;
    public AudioClip snd1;
    public AudioClip snd2;
    /// <summary>
    /// Starts the source with its current clip and layers snd1 at 0.7 volume. The clip and pitch
    /// are assigned only after Play, so the Play in this call does not use snd2.
    /// </summary>
    public void Functionzzz()
    {
        sor.Play();
        sor.PlayOneShot(snd1, 0.7f);
        sor.clip = snd2;
        sor.pitch = 0.8f;
    }
    
}

public class A_7_Stopper : MonoBehaviour
{
    /// <summary>
    /// Set by SetFree and cleared only in OnEnable; while true the trigger no longer locks the
    /// train.
    /// </summary>
    public bool done;
    public GameObject train;
    public Rigidbody2D rbTrain;
    public Transform braker;
    public Transform braker2;
    public Transform braker3;
    public Transform limUp;
    public Transform limDown;
    /// <summary>
    /// Direction for Update: true raises the brakers toward limUp, false lowers them toward
    /// limDown. Update reads it only while move is true.
    /// </summary>
    public bool upped;
    public bool move;
    public float speed;

    public AudioSource sor1;
    public AudioSource sor2;
    public BoxCollider2D collback;
    public AudioClip sndHit;

    public Collider2D collBa;
    public Collider2D collForw;
    public WarTrainMain scrWarTrain;

    public Lift_LastLev scrLift;
    public bool setboilerfalse;

    /// <summary>
    /// Puts braker on limDown and brings the optional braker2 and braker3 to limDown's height,
    /// keeping their own x. This lets the stopper be reused after being disabled and enabled again.
    /// </summary>
    private void OnEnable()
    {
        done = false;
        upped = false;
        braker.position = limDown.position;
        if (braker2 != null)
        {
            braker2.position = new Vector2(braker2.position.x, limDown.position.y);
        }
        move = false;
        collBa.enabled = false;
        collForw.enabled = true;
        if (braker3 != null)
        {
            braker3.position = new Vector2(braker3.position.x, limDown.position.y);
        }
    }
    /// <summary>
    /// Only the train's own object locks the stopper, and only once until OnEnable clears done.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D co)
    {
        if (!done && co.gameObject == train)
        {
            SetLocked();
        }
    }
    public void SetLocked()
    {
        scrLift.SetUnlock();
        // Zeroing the velocity before switching to Kinematic leaves the train standing still,
        // since a kinematic body is not moved by forces.
        rbTrain.velocity = Vector2.zero;
        rbTrain.bodyType = RigidbodyType2D.Kinematic;

        if (sor1 != null)
        {
            sor1.Play();
            sor1.PlayOneShot(sndHit);
        }
        if (sor2 != null)
        {
            sor2.Play();
            sor2.PlayOneShot(sndHit);
        }
        // move with upped true makes Update raise the brakers. Both collBa and collForw end up
        // enabled, and SetFree later turns collForw off.
        move = true;
        upped = true;
        collBa.enabled = true;
        collForw.enabled = true;
        scrWarTrain.SetZeroSpeed();
        if (setboilerfalse)
        {
            scrWarTrain.SetFalseBoiler();
        }
        scrWarTrain.canEnterStopper = false;
    }
    /// <summary>
    /// Meant to be called from outside once the train may leave. Setting done stops
    /// OnTriggerEnter2D from locking the train again on its way out.
    /// </summary>
    public void SetFree()
    {
        rbTrain.bodyType = RigidbodyType2D.Dynamic;
        if (sor1 != null)
        {
            sor1.Play();
        }
        move = true;
        upped = false;
        scrWarTrain.canEnterStopper = true;
        done = true;
        collForw.enabled = false;
    }
    /// <summary>
    /// Each frame a braker moves at most speed * deltaTime. With speed 2 and a 0.02 s frame that is
    /// 0.04 units.
    /// </summary>
    private void Update()
    {
        if (move)
        {
            if (upped)
            {
                // The 0.01 margin ends the climb when braker is close to limUp. For example, with
                // limUp at y 1, braker at 0.995 snaps straight to 1 instead of creeping up on it.
                if (braker.position.y < limUp.position.y - 0.01f)
                {
                    braker.position = Vector2.MoveTowards(braker.position, limUp.position, speed * Time.deltaTime);
                    if (braker2 != null)
                    {
                        braker2.position = Vector2.MoveTowards(braker2.position, 
                            new Vector2(braker2.position.x, limUp.position.y), speed * Time.deltaTime);
                    }
                    if (braker3 != null)
                    {
                        braker3.position = Vector2.MoveTowards(braker3.position,
                            new Vector2(braker3.position.x, limUp.position.y), speed * Time.deltaTime);
                    }
                }
                else
                {
                    // The snap also sets braker2 and braker3 to the limit height even if they
                    // started lower and have not yet arrived.
                    braker.position = limUp.position;
                    if (braker2 != null)
                    {
                        braker2.position = new Vector2(braker2.position.x, limUp.position.y);
                    }
                    if (braker3 != null)
                    {
                        braker3.position = new Vector2(braker3.position.x, limUp.position.y);
                    }
                    move = false;
                    if (sor1 != null)
                    {
                        sor1.Stop();
                    }
                    if (sor2 != null)
                    {
                        sor2.Stop();
                    }
                }
            }
            else
            {
                // braker2 is not moved while lowering, so it stays at limUp's height until
                // OnEnable resets it.
                if (braker.position.y > limDown.position.y + 0.01f)
                {
                    braker.position = 
                        Vector2.MoveTowards(braker.position, limDown.position, speed * Time.deltaTime);
                    if (braker3 != null)
                    {
                        braker3.position = Vector2.MoveTowards(braker3.position,
                            new Vector2(braker3.position.x, limDown.position.y), speed * Time.deltaTime);
                    }
                }
                else
                {
                    braker.position = limDown.position;
                    if (braker3 != null)
                    {
                        braker3.position = new Vector2(braker3.position.x, limDown.position.y);
                    }
                    move = false;
                    if (sor1 != null)
                    {
                        sor1.Stop();
                    }
                    if (sor2 != null)
                    {
                        sor2.Stop();
                    }
                }
            }
            
        }
    }
}
