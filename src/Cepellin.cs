/*
 * Carries an object across the camera view from left to right, showing one random variant from
 * each of three groups. It fires lightning with thunder at random intervals. Each pass starts 510
 * units left of the camera's x. When the object reaches 510 units right of it, RestartMoving picks
 * new variants and jumps back to the left.
 */
using UnityEngine;

public class Cepellin : MonoBehaviour
{
    public GameObject[] gos_1;
    public GameObject[] gos_2;
    public GameObject[] go_back;

    public Transform tr;
    public Transform trCam;

    public float speed;

    
    public ParticleSystem psLightning;
    public ParticleSystem psLightningAds;

    public AudioSource sorThndr;
    public AudioClip[] sndThunder;
    public float tmrLightning;

    void Start()
    {
        tr=GetComponent<Transform>();
        RestartMoving();
    }

    public void Thunder()
    {
        // The int overload of Random.Range excludes its maximum, so the lightning lands from -2000
        // to 1999 units off the camera's x.
        psLightning.gameObject.transform.position=new Vector3(trCam.position.x+Random.Range(-2000,2000),
                    psLightning.gameObject.transform.position.y,
                    psLightning.gameObject.transform.position.z);
        psLightning.Play();
        psLightningAds.Play();
        // With the int range, the index runs from 0 to Length-1; sndThunder must not be empty.
        sorThndr.clip=sndThunder[Random.Range(0,sndThunder.Length)];
        sorThndr.Play();
    }

    public void RestartMoving()
    {
        foreach (var item in gos_1)
        {
            item.SetActive(false);
        }
        foreach (var item in gos_2)
        {
            item.SetActive(false);
        }
        foreach (var item in go_back)
        {
            item.SetActive(false);
        }

        // Each group must hold at least one object, or the index range is empty.
        gos_1[Random.Range(0,gos_1.Length)].SetActive(true);
        gos_2[Random.Range(0,gos_2.Length)].SetActive(true);
        go_back[Random.Range(0,go_back.Length)].SetActive(true);

        tr.position=new Vector3(trCam.position.x-510,tr.position.y,tr.position.z);
    }

    void Update()
    {
        if (tmrLightning<=0)
        {
            Thunder();
            // The float overload includes both ends, so the next strike comes 1.1 to 30 seconds
            // later.
            tmrLightning=Random.Range(1.1f,30);
        }else{
            tmrLightning-=Time.deltaTime;
        }

        if (tr.position.x < trCam.position.x+510 )
        {
            // Aims at +520, beyond the +510 threshold, so MoveTowards reaches the threshold and
            // triggers the restart instead of stopping just short of it.
            tr.position=Vector3.MoveTowards(tr.position,
                new Vector3(trCam.position.x+520,tr.position.y,tr.position.z),
                Time.deltaTime*speed);
        }else{
            RestartMoving();
        }

    }
}
