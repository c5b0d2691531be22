using UnityEngine;

/// <summary>
/// Toggles between two sprites at random intervals in [minT, maxT]; sparks and sound play only when
/// switching to spr2.
/// </summary>
public class LightBlinking : MonoBehaviour
{
    public float minT;
    public float maxT;
    public float timer;

    public Sprite spr1;
    public Sprite spr2;
    public SpriteRenderer ren;

    private bool lightOn;

    public ParticleSystem ps;
    public AudioSource sor;

    // Update is called once per frame
    void Update()
    {
        if (timer<=0)
        {
            if (!lightOn)//если еще не горет
            {
                ren.sprite = spr1;
            }
            else
            {
                ren.sprite = spr2;
                ps.Play();
                sor.Play();
            }
            // The sprite is chosen from the state before the toggle, so spr1 shows while lightOn
            // becomes true.
            lightOn =!lightOn;
            timer = Random.Range(minT, maxT);
        }
        else
        {
            timer -= Time.deltaTime;
        }
    }
}
