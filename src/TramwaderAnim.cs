/*
 * Drives a scripted tram sequence through public methods that play sounds, set animator triggers
 * and shake the camera. Start hides the broken cover, turns the trigger collider off and caches
 * the hero and its SortingGroup. SetTriggers arms the trigger; a Player-tagged contact then runs
 * GoodbayPeople, which detaches the hero, drops the car and roof, and points the camera at a new
 * target. GoodbayPeople relies on Start having cached goHero and srt.
 */
using UnityEngine;

public class TramwaderAnim : MonoBehaviour
{
    //animators объекты
    public Animator anim, animHelic, animKran, animCannon, animBomb, animRoof;
    /*
        компоненты объекта:
    sor - звук: крик,падение
    sorBackTram - звук фона: дальний крик
    sndScreamBack крик vori_detali4
    sndScreamSelf крик dark_tramvai_recliner
    sndFall падение tramvay_naklon

    coltrig - коллайдер триггера
    coverBroken - включаемый объект уже разбитой крышки
    
    goHero - объект главного героя

    colliders - объект коллайдеров тр-ра


    psGun, sorGun - массивы объектов пару
     */
    public AudioSource sor, sorBackTram;
    public AudioClip sndScreamBack, sndScreamSelf, sndFall,sndCreak;
    public BoxCollider2D coltrig;
    public GameObject coverBroken;
    //объект героя
    private GameObject goHero;
    private UnityEngine.Rendering.SortingGroup srt;
    public GameObject colliders;

    /// <summary>
    /// psGun and sorGun are paired by index in CannonElse, so each index must name a matching
    /// particle system and audio source.
    /// </summary>
    public ParticleSystem[] psGun;
    public AudioSource[] sorGun;
    /// <summary>
    /// num must be a valid index in both psGun and sorGun, or the call throws.
    /// </summary>
    public void CannonElse(int num)
    {
        sorGun[num].Play();
        psGun[num].Play();
        //пушка
        CameraShake.Shake(1, 1.5f, CameraShake.ShakeMode.XY);
    }

    public void Start()
    {
        coverBroken.SetActive(false);
        goHero = Hero.instance.gameObject;
        // The trigger stays off until SetTriggers, so the hero cannot start GoodbayPeople earlier.
        coltrig.enabled = false;
        // This is the hero's SortingGroup, not this object's; GoodbayPeople moves it to the "HERO"
        // layer.
        srt = Hero.instance.gameObject.GetComponent<UnityEngine.Rendering.SortingGroup>();
    }

    public void ScreamFar()
    {
        sorBackTram.PlayOneShot(sndScreamBack);
    }
    public void ScreamSelf()
    {
        sor.PlayOneShot(sndScreamSelf);
    }
    public void FallTramway()
    {
        sor.PlayOneShot(sndFall);
        CameraShake.Shake(2, 1.5f, CameraShake.ShakeMode.XY);
        coverBroken.SetActive(true);
    }

    public void SetTriggers()
    {
        coltrig.enabled = true;
    }
    public void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.CompareTag("Player"))
        {
            GoodbayPeople();
        }
    }

    public void GoodbayPeople()
    {
        // Turning the trigger off first makes the sequence run once per SetTriggers call.
        coltrig.enabled = false;
        sor.PlayOneShot(sndScreamSelf);
        sor.PlayOneShot(sndCreak);
        // Unparenting keeps the hero in place in the world while the colliders switch off and the
        // car animates down.
        goHero.transform.SetParent(null);
        colliders.SetActive(false);//отключаем коллайдеры
        srt.sortingLayerName = "HERO";
        anim.SetTrigger("godown");
        animRoof.SetTrigger("godown");

        CameraNovem.init.target = ZavodTramMain.init.targetHero;
    }

    public void AnimHelic()
    {
        animHelic.SetTrigger("go");
    }
    public void AnimKran()
    {
        animKran.SetTrigger("go");
    }
    public void AnimCannon()
    {
        // Nothing in this class sets "fire" back to false.
        animCannon.SetBool("fire",true);
        //пушка
        CameraShake.Shake(1, 1.5f, CameraShake.ShakeMode.XY);
    }
    public void AnimBomb()
    {
    }
}
