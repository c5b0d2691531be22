/*
 * Fades every child SpriteRenderer and SpriteShapeRenderer together through one shared alpha. When
 * an object tagged "herotrig" enters, alpha moves toward 0 over `duration` seconds; when it exits,
 * alpha moves back toward 1. OnEnable collects the renderers and makes them all fully opaque. With
 * once set, "helic"-tagged colliders also start the fade-out and exits are ignored, so the cover
 * stays faded.
 */
using UnityEngine;
using UnityEngine.U2D;

public class CoverHouseNew : MonoBehaviour
{
    public float duration;
    private float visvar;

    public SpriteRenderer[] sprens;
    public SpriteShapeRenderer[] shren;

    public bool inside;
    public bool transition;
    public bool once;

    public void OnEnable()
    {
        sprens=GetComponentsInChildren<SpriteRenderer>();
        shren=GetComponentsInChildren<SpriteShapeRenderer>();
        // Shared alpha applied to every collected renderer.
        visvar=1;
        inside=false;
        transition=false;
        foreach (var item in sprens)
        {
            item.color=new Color(item.color.r,item.color.g,item.color.b,1);
        }
        foreach (var item in shren)
        {
            item.color=new Color(item.color.r,item.color.g,item.color.b,1);
        }
    }

    void Update()
    {
        if (transition)
        {
            if (inside)
            {
                if (visvar>0)
                {
                    // Steps by deltaTime/duration. For example, with duration 0.5 at 60 fps each
                    // step is about 0.033, so the fade takes about 30 frames. The value can pass 0
                    // by up to one step before the next frame ends the transition.
                    visvar-=Time.deltaTime/duration;
                }
                else{transition=false;}
            }
            else
            {
                if (visvar<1)
                {
                    visvar+=Time.deltaTime/duration;
                }
                else{transition=false;}
            }

            // Alpha is written on every transitioning frame, including the last, and r, g and b
            // are kept.
            foreach (var item in sprens)
            {
                item.color=new Color(item.color.r,item.color.g,item.color.b,visvar);
            }
            foreach (var item in shren)
            {
                item.color=new Color(item.color.r,item.color.g,item.color.b,visvar);
            }
        }

    }

    public void OnTriggerEnter2D(Collider2D co)
    {
        if (!once)
        {
            if (co.CompareTag ("herotrig"))
            {
                transition=true;
                inside=true;
                 
            }
        }
        else
        {
            if (co.CompareTag ("herotrig") || co.CompareTag ("helic"))
            {
                transition=true;
                inside=true;
            }
        } 
    }

     public void OnTriggerExit2D(Collider2D co)
     {
        if (!once)
        {
            if (co.CompareTag ("herotrig")) 
            {
                transition=true;
                inside=false;
            }
        }
    }

    /// <summary>
    /// Freezes the fade at its current alpha until the next trigger event.
    /// </summary>
    public void StopTransition()
    {
        transition=false;
    }
}
