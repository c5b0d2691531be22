/*
 * On the player's first entry, EndFunc sets off every listed explosion and falling object,
 * disables the floor collider, pushes the hero up by heroforce and loads the next level five
 * seconds later.
 */
using UnityEngine;

public class ZavodEndScr : MonoBehaviour {
    public SceneTranslator scrTrLev;
    public bool getted;
    public ExplodeTrig[] expScr;
    public BoxCollider2D colFlor;
    public ObjectToFall[] objScr;
    public float heroforce;

    void OnEnable () {
        getted = false;
    }
    void OnTriggerEnter2D(Collider2D co)
    {
        if (co.CompareTag("Player") && !getted)
        {
            EndFunc();
            getted = true;
        }

    }
	public void EndFunc()
    {
        foreach (ExplodeTrig e in expScr)
        {
            e.Explode();
        }
        colFlor.enabled = false;
        foreach(ObjectToFall o in objScr)
        {
            o.Boom();
        }
        Hero.instance.rb.AddForce(new Vector2(0, heroforce));
        // Invoked by method name, so renaming LoadLev breaks the delayed load.
        Invoke("LoadLev", 5);
    }
    public void LoadLev()
    {
        scrTrLev.GoToLev();
    }
}
