/*
 * Ties three gears, a centre gear and a middle circle to the roll's z angle each frame, each
 * scaled by its own multiplier. It also pins the tubes to the world rotations captured in
 * OnEnable. Hand contact, unless the puzzle is solved or PuzzleTubeMain is moving, hides both
 * circles, plays a sound and triggers go. It also fires the main animator's go when that
 * animator's state is above 0.
 */
using UnityEngine;

public class RollTybeMechanism : MonoBehaviour
{
    public Transform roll,middleCircle, gearCenter, gear1, gear2, gear3;
    public float multiplier, multCircle, multCent, ang;
    public Transform[] tubes;
    public Quaternion[] tubeQuat;
    public Animator animIT, animMain;
    public AudioSource sor;
    public bool solved, move;
    public GameObject circ1, circ2;
    public PuzzleTubeMain scrMain;
    public void OnEnable()
    {
        // tubeQuat is indexed rather than resized, so it needs at least as many slots as tubes.
        for (int a = 0;a< tubes.Length; a++)
        {
            tubeQuat[a] = tubes[a].rotation;
        }
    }
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("hand")  && !solved && !scrMain.moving)
        {
            circ1.SetActive(false);
            circ2.SetActive(false);
            sor.Play();
            animIT.SetTrigger("go");
            if(animMain.GetInteger("state")>0)
            { animMain.SetTrigger("go"); }
        }
    }

    private void Update()
    {
        ang = roll.rotation.eulerAngles.z;
        // Euler z wraps to 0–360, so with a multiplier that is not a whole number a gear jumps
        // when the roll crosses 0°.
        gear1.rotation=Quaternion.AngleAxis(ang*multiplier, Vector3.forward);
        gear2.rotation = Quaternion.AngleAxis(ang * multiplier, Vector3.forward);
        gear3.rotation = Quaternion.AngleAxis(ang * multiplier, Vector3.forward);
        gearCenter.rotation= Quaternion.AngleAxis(ang * multCent, Vector3.forward);
        middleCircle.rotation= Quaternion.AngleAxis(ang * multCircle, Vector3.forward);

        // Rewriting the stored rotations every frame cancels any turning the tubes would inherit
        // from a rotating parent.
        for(int a = 0; a < tubes.Length; a++)
        {
            tubes[a].rotation = tubeQuat[a];
        }
    }

}
