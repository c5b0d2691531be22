/*
 * Tracks a boiler puzzle: buttons write their counts into nnum through SetVars, and Check stops
 * the steam and shows the yellow light, after which Update calls CheckAgain 0.4 s later. If every
 * count is zero, the light turns green and done is set; otherwise the steam and the red light
 * return.
 */
using UnityEngine;

public class BoilerRoom : MonoBehaviour
{
    public bool done, checking;
    public Animator anim1, anim2;
    public int[] nnum;
    float tmr;
    public SpriteRenderer sprenLights;
    public Color32 colRed, colGreen, colYell;
    public AudioSource sor, sorsteam;
    public AudioClip pssss;
    public ParticleSystem ps;
    public BoxCollider2D col;

    void OnEnable()
    {
        anim1.SetFloat("speed", Random.Range(0.91f, 1.19f));
        anim2.SetFloat("speed", Random.Range(0.91f, 1.19f));
        done = false;
        checking = false;
        SteamOnn();
    }

    public void SteamOFF()
    {
        sorsteam.Stop();
        ps.Stop();
        col.enabled = false;
        sor.PlayOneShot(pssss);
        CameraShake.Shake(1f, 0.4f, CameraShake.ShakeMode.XYZ);
    }

    public void SteamOnn()
    {
        sorsteam.Play();
        sprenLights.color = colRed;
        ps.Play();
        col.enabled = true;
    }

    public void Check()
    {
        tmr = 0.4f;
        checking = true;
        sprenLights.color = colYell;
        SteamOFF();
    }

    public void CheckAgain()
    {
        // Any non-zero entry fails the check; an empty nnum passes at once.
        foreach (int count in nnum)
            if (count != 0)
            {
                SteamOnn();
                checking = false;
                return;
            }
        sprenLights.color = colGreen;
        done = true;
        checking = false;
    }

    public void SetVars(int _num, int _count)
    {
        // _num must be a valid index into nnum.
        nnum[_num] = _count;
    }

    void Update()
    {
        if (checking && !done)
            if (tmr <= 0)
                CheckAgain();
            else
                tmr -= Time.deltaTime;
    }
}
