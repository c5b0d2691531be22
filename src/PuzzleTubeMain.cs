/*
 * Keeps a circle turning in step with a roll while a rotation is in progress, and on stop checks
 * whether both sprites ended near a target on x. GoRot records the circle's offset from the roll
 * and sets moving. Update then reapplies the roll angle plus that offset each frame. StopRot
 * clears moving and, on success, marks the RollTybeMechanism solved and plays the win effects.
 * LayersSets draws the higher sprite above the lower one.
 */
using UnityEngine;

public class PuzzleTubeMain : MonoBehaviour
{
    public bool moving;
    public Transform roll, circ, target;
    public float angle, ang;
    public SpriteRenderer spr1, spr2;
    public RollTybeMechanism scrRoll;
    public AudioSource sorGen;
    public AudioClip sndgenMove, sndRotate, sndPshshshsh;
    public ParticleSystem psSteamEnd;

    public void GoRot()
    {
        sorGen.PlayOneShot(sndRotate);
        // The circle's angle to the roll at the start becomes a fixed offset, so the circle keeps
        // its relative pose to the roll instead of snapping to it.
        angle = circ.rotation.eulerAngles.z - roll.rotation.eulerAngles.z;
        moving = true;
    }

    public void StartMovingSound()
    {
        sorGen.PlayOneShot(sndgenMove, 0.5f);
    }


    public void LayersSets()
    {
        // The sprite with the greater y gets sorting order 6 and the other gets 4; at equal y,
        // spr2 is the one on top.
        if (spr1.transform.position.y > spr2.transform.position.y)
        {
            spr1.sortingOrder = 6;
            spr2.sortingOrder = 4;
        }
        else
        {
            spr1.sortingOrder = 4;
            spr2.sortingOrder = 6;
        }
    }

    public void StopRot()
    {
        moving = false;

        // The bounds are strict: each sprite's x must lie inside target.x ± 2, so a target at 10
        // accepts 8.5 but not 12.
        if(spr1.transform.position.x> target.position.x - 2 && spr1.transform.position.x < target.position.x + 2 &&
           spr2.transform.position.x > target.position.x - 2 && spr2.transform.position.x < target.position.x + 2)
        {
            scrRoll.solved = true;
            HeroSound.instHeroSound.RingMyBell();
            CameraShake.Shake(1f, 1f, CameraShake.ShakeMode.XYZ);
            psSteamEnd.Play();
            sorGen.PlayOneShot(sndPshshshsh);
        }
    }

    private void Update()
    {
        if (moving)
        {
            ang = roll.rotation.eulerAngles.z;

            circ.rotation = Quaternion.AngleAxis(ang + angle, Vector3.forward);
        }

    }
}
