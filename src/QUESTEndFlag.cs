/*
 * When an object tagged ammo enters this trigger, it hides the hero, reports the level complete
 * and calls the ammo script's OnEnable directly.
 */
using UnityEngine;

public class QUESTEndFlag : MonoBehaviour
{
    public QuestMAINSCRIPT scrMain;
    public GameObject hero, ammo;
    public Rigidbody2D rbAmmo;
    public BigAmmo scrAmmo;
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "ammo")
        {
            hero.SetActive(false);
            scrMain.LevelComplete();
            scrAmmo.OnEnable();
        }
    }
}
