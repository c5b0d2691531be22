/*
 * Runs a falling figure's idle effects each frame until it lands, then hands over to goHero.
 * Update keeps toggling morg on a timer and moving both eyes to a random pair of preset positions.
 * Hitting a "tube" collider only plays sounds. The first "platform" hit plays sounds, releases
 * both spring joints, changes camera settings, shows goCrow and schedules Finales three seconds
 * later. Once finished is set, Update fades the shape renderer in. Finales then places goHero at
 * this object's position and deactivates this object.
 */
using UnityEngine;
using UnityEngine.U2D;

public class HeroDollFalling : MonoBehaviour
{

    public bool faststart;
  public AudioSource sor;

  public AudioClip[] snd_voice;
  public AudioClip[] snd_hit;

  public GameObject morg;
  public GameObject eye_1;
  public GameObject eye_2;

  public float timer;
  public float shuttime;
  public float tmrEyes;
  public bool mig;
  public int eyesPosNum;
  public Vector2[] e1pos;
  public Vector2[] e2pos;

  public Transform maskHero;
  public Transform tr;
  public Transform downpoint;

  public GameObject tubeCover;

  public bool finished;

  public GameObject goHero;
  public GameObject goCrow;
  public GameObject goPotata;
  public GameObject goLight;

  public SpriteShapeRenderer shren;
  public float shAlfa;

  public SpringJoint2D hj_1;
  public SpringJoint2D hj_2;

  public HelicopterUnderground scrHelic;

  void Start()
  {
    goCrow.SetActive(false);
    sor = GetComponent<AudioSource>();
    tr = GetComponent<Transform>();
    shAlfa = 0f;
    // Alpha starts at 0, so the shape renderer stays invisible until the landing fade.
    shren.color = new Color(shren.color.r, shren.color.g, shren.color.b, shAlfa);
    CameraNovem.init.damping = 0.1f;
    if (faststart)
    {
      // With faststart, this object, the light and goPotata all skip straight to downpoint.
      tr.position = downpoint.position;
      goLight.transform.position = downpoint.position;
      goPotata.transform.position = downpoint.position;
    }
  }




  public void OnTriggerEnter2D(Collider2D col)
  {
    if (col.CompareTag("tube"))
    {
      sor.PlayOneShot(snd_voice[Random.Range(0, snd_voice.Length)]);
      sor.PlayOneShot(snd_hit[Random.Range(0, snd_hit.Length)]);
    }
    // The finished guard makes the landing branch, including the Invoke, run only once, while tube
    // hits can repeat.
    if (col.CompareTag("platform") && !finished)
    {
      sor.PlayOneShot(snd_voice[Random.Range(0, snd_voice.Length)]);
      sor.PlayOneShot(snd_hit[Random.Range(0, snd_hit.Length)]);
      Invoke("Finales", 3f);
      goCrow.SetActive(true);
      finished = true;
      hj_1.enabled = false;
      hj_2.enabled = false;
      CameraNovem.init.SetCameraParameters(-50f, -70f, -10000f, -10000f, 10000f, 10000f, -10000f, 10000f);
      CameraNovem.init.damping = 0.7f;
    }
  }

  public void Finales()
  {
    shAlfa = 1f;
    shren.color = new Color(shren.color.r, shren.color.g, shren.color.b, shAlfa);
    goHero.transform.position = this.transform.position;
    goHero.SetActive(true);
    this.gameObject.SetActive(false);
  }

  public void ChangeLook()
  {
    // e1pos and e2pos are paired by index, so e2pos needs at least as many entries as e1pos.
    eyesPosNum = Random.Range(0, e1pos.Length);
    this.eye_1.transform.localPosition = e1pos[eyesPosNum];
    this.eye_2.transform.localPosition = e2pos[eyesPosNum];
  }

  void Update()
  {
    if (finished && shAlfa != 1)
    {
      // The alpha rises by deltaTime per frame, so it reaches 1 after about one second (about
      // 0.0167 per frame at 60 fps), well before Finales sets it to 1 at three seconds.
      shAlfa = Mathf.MoveTowards(shAlfa, 1f, Time.deltaTime);
      shren.color = new Color(shren.color.r, shren.color.g, shren.color.b, shAlfa);
    }

    // morg stays shown for shuttime seconds, then hidden for a random 1.11 to 4 seconds,
    // alternating via mig.
    if (timer <= 0f)
    {
      if (!mig)
      {
        morg.SetActive(true);
        mig = true;
        timer = shuttime;
      } else
      {
        morg.SetActive(false);
        mig = false;
        timer = Random.Range(1.11f, 4f);
      }
    } else
    {
      timer -= Time.deltaTime;
    }

    if (tmrEyes <= 0f)
    {
      ChangeLook();
      tmrEyes = Random.Range(0.5f, 1.1f);
    } else
    {
      tmrEyes -= Time.deltaTime;
    }
  }
}
