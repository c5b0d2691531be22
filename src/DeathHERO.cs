/*
 * Restores a death ragdoll's pose each time it is enabled, then plays a random death sound. Awake
 * stores the world rotation of the first entry of each limb array. OnEnable picks the body for
 * Hero.instance.skin and writes those stored rotations back: index 0 limbs for body, index 1 limbs
 * for body3. Skins 0 to 2 use body, skin 3 uses body3, and any other value leaves both bodies as
 * they were.
 */
using UnityEngine;

public class DeathHERO : MonoBehaviour
{
    Quaternion rotArmNear1;
    Quaternion rotArmNear2;
    Quaternion rotArmFar1;
    Quaternion rotArmFar2;
    Quaternion rotLegNear1;
    Quaternion rotLegNear2;
    Quaternion rotLegFar1;
    Quaternion rotLegFar2;

    public Transform[] ArmNear1;
    public Transform[] ArmNear2;
    public Transform[] ArmFar1;
    public Transform[] ArmFar2;
    public Transform[] LegNear1;
    public Transform[] LegNear2;
    public Transform[] LegFar1;
    public Transform[] LegFar2;

    public AudioSource sor;
    public AudioClip[] sndDeath;

    public GameObject body;
    public GameObject body3;

    private void Awake()
    {
        // Rotations come only from the index 0 limbs, so body3's limbs are set to body's starting
        // pose.
        rotArmNear1 = ArmNear1[0].rotation;
        rotArmNear2 = ArmNear2[0].rotation;
        rotArmFar1 = ArmFar1[0].rotation;
        rotArmFar2 = ArmFar2[0].rotation;
        rotLegNear1 = LegNear1[0].rotation;
        rotLegNear2 = LegNear2[0].rotation;
        rotLegFar1 = LegFar1[0].rotation;
        rotLegFar2 = LegFar2[0].rotation;
    }

    private void OnEnable()
    {
        // The root rotation is reset first; the limb rotations set afterwards are world rotations,
        // so they end up exactly as stored.
        transform.rotation = Quaternion.identity;
        int skin = Hero.instance.skin;

        if (skin <= 2)
        {
            if (body != null)
            {
                ArmNear1[0].rotation = rotArmNear1;
                ArmNear2[0].rotation = rotArmNear2;
                ArmFar1[0].rotation = rotArmFar1;
                ArmFar2[0].rotation = rotArmFar2;
                LegNear1[0].rotation = rotLegNear1;
                LegNear2[0].rotation = rotLegNear2;
                LegFar1[0].rotation = rotLegFar1;
                LegFar2[0].rotation = rotLegFar2;
                body.SetActive(true);
            }
            if (body3 != null)
            {
                body3.SetActive(false);
            }
        }
        else if (skin == 3)
        {
            if (body3 != null)
            {
                ArmNear1[1].rotation = rotArmNear1;
                ArmNear2[1].rotation = rotArmNear2;
                ArmFar1[1].rotation = rotArmFar1;
                ArmFar2[1].rotation = rotArmFar2;
                LegNear1[1].rotation = rotLegNear1;
                LegNear2[1].rotation = rotLegNear2;
                LegFar1[1].rotation = rotLegFar1;
                LegFar2[1].rotation = rotLegFar2;
                body3.SetActive(true);
            }
            if (body != null)
            {
                body.SetActive(false);
            }
        }
        // The int overload of Random.Range excludes the upper bound, so r runs from 0 to Length -
        // 1.
        int r = Random.Range(0, sndDeath.Length);
        sor.PlayOneShot(sndDeath[r]);
    }
}
