/*
 * Makes a prop that a fast vehicle can knock away. Awake records its starting pose and sorting,
 * and OnEnable restores them along with a static body, so each enable rebuilds the untouched prop.
 */
using UnityEngine;

public class FallObjects_7 : MonoBehaviour
{
    public Rigidbody2D rb;
    public BoxCollider2D colBox;
    public SpriteRenderer spren;
    public SpriteRenderer sprenShadow;
    public AudioSource audSor;
    public AudioClip[] sndCollis;
    public bool randomSound;
    public Vezdehod scrVezdeh;
    Vector3 startPos;
    Quaternion startRot;
    Transform tr;
    public float collisforsespeedTractor;
    public float multXforce, multYforce;
    bool getted;
    string startSortLayer;
    int startSortOrder;

    private void Awake()
    {
        tr = GetComponent<Transform>();
        startPos = tr.position;
        startRot = tr.rotation;
        startSortLayer = spren.sortingLayerName;
        startSortOrder = spren.sortingOrder;
    }
    private void OnEnable()
    {
        tr.position = startPos;
        tr.rotation = startRot;
        rb.bodyType = RigidbodyType2D.Static;
        colBox.isTrigger = false;
        getted = false;
        sprenShadow.enabled = true;
        spren.sortingLayerName = startSortLayer;
        spren.sortingOrder = startSortOrder;
    }
    private void OnTriggerEnter2D(Collider2D co)
    {
        // Slower hits only play a sound. A fast first hit turns the prop into a dynamic trigger,
        // flings it with a force proportional to speed, spins it, tells the vehicle and hides the
        // prop after 3 s. getted stops repeat hits.
        float speed =scrVezdeh.rbspeedX;
        if (co.CompareTag("helic"))
        {
            if (speed > collisforsespeedTractor)
            {
                if (!getted)
                {
                    colBox.isTrigger = true;
                    rb.bodyType = RigidbodyType2D.Dynamic;
                    // For example, speed 10 with multXforce 20 gives an x force of 200, scaled
                    // randomly to between 140 and 240.
                    rb.AddForce(new Vector2(multXforce * speed, multYforce * speed) * Random.Range(0.7f, 1.2f));
                    scrVezdeh.ForceCollis();
                    rb.AddTorque(Random.Range(-speed, speed) * 5);
                    SoundPlay();
                    Invoke("SetOff", 3);
                    sprenShadow.enabled = false;
                    getted = true;
                    spren.sortingLayerName = "BackNearWalls";
                    // RoundToInt(15 * value) gives 0 to 15, so the sorting order lands between 2
                    // and 17 in the background layer.
                    spren.sortingOrder = 2 + Mathf.RoundToInt(15 * Random.value);
                }
            }
            else
            {
                SoundPlay();
            }
        }
    }

    public void SoundPlay()
    {
        if (randomSound)
        {
            audSor.PlayOneShot(sndCollis[Random.Range(0, sndCollis.Length)]);
        }
        else
        {
            audSor.Play();
        }
        
    }

    public void SetOff()
    {
        gameObject.SetActive(false);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("helic"))
        { Debug.Log("sdkjlsarfgvuyj"); }
    }
}
