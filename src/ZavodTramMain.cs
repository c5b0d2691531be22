/*
 * Boards the hero onto the tram on the player's first entry.
 */
using UnityEngine;

public class ZavodTramMain : MonoBehaviour {
    public Animator animMain;
    public Transform parent, target, targetcam;
    public Transform targetHero;
    public GameObject colliders, hero;
    bool inside;
    public UnityEngine.Rendering.SortingGroup srt;
    public AudioSource sorBackTram;

    public static ZavodTramMain init;
    public Crow scrCrow1, scrCrow2;
    void OnEnable () {        
        colliders.SetActive(false);
        inside = false;
        init = this;
    }
    void Start()
    {
        hero = Hero.instance.gameObject;
        srt = Hero.instance.gameObject.GetComponent<UnityEngine.Rendering.SortingGroup>();
        // Keeps the camera's current target in targetHero before the entry switches it.
        targetHero = CameraNovem.init.target;
    }
    void OnTriggerEnter2D(Collider2D co)
    {
        if (co.CompareTag("Player") && !inside)
        {
            // Sets the character to state 3 and points the camera at the tram. The hero is
            // parented to parent, so it rides with the animated tram, and moved to the Default
            // sorting layer. It also enables the inner colliders and starts the tram, its sound
            // and both crows.
            ZavodTramDED.init.SetState(3);
            CameraNovem.init.target = targetcam;
            hero.transform.SetParent(parent);
            hero.transform.position = target.position;
            colliders.SetActive(true);
            srt.sortingLayerName = "Default";
            animMain.SetTrigger("go");
            inside = true;
            sorBackTram.Play();
            scrCrow1.FlyAway();
            scrCrow2.FlyAway();
        }
    }
}
