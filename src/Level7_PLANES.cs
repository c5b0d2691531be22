/*
 * Moves a background plane sprite rightward past the camera and recycles it at the camera's left
 * edge once it crosses the right edge. Start adds up to 3.5 either way to speed and picks a depth
 * zPoz: random 300 to 649, or the object's own z when notrandomZ is set. It then scatters the
 * plane across the visible band. RestartMoving repeats the depth choice but always starts at the
 * left limit. Both set horizontal and vertical limits and sorting orders from the depth.
 */
using UnityEngine;

public class Level7_PLANES : MonoBehaviour
{
    public bool finalscene;
    public bool notrandomZ;
    public float speed;
    public SpriteRenderer spren;
    public SpriteRenderer[] sprenses;
    public int[] shiftorders;
    public ParticleSystem[] pses;
    public Transform tr;
    public Transform trCam;
    public AudioSource sor;
    public int zPoz;
    public float horLim;
    public float vertLemUp;
    public ParticleSystemRenderer[] psren;
    void Start()
    {
        speed += Random.Range(-3.5f, 3.5f);
        tr = GetComponent<Transform>();
        sor = GetComponent<AudioSource>();
        spren = GetComponent<SpriteRenderer>();

        if (!notrandomZ)
        {
            zPoz = Random.Range(300, 650);
        }
        else
        {
            zPoz = (int)tr.position.z;
        }
        // Deeper planes get wider bounds. zPoz 400 gives horLim (100 * 1.1) + 520 = 630 and
        // vertLemUp (100 * 0.5) + 170 = 220, or 320 in the final scene.
        horLim = ((zPoz - 300) * 1.1f) + 520;
        if (!finalscene)
        {
            vertLemUp = ((zPoz - 300) * 0.5f) + 170;
        }
        else
        {
            vertLemUp = ((zPoz - 300) * 0.5f) + 270;
        }        
        tr.position = new Vector3(Random.Range(trCam.position.x - horLim, trCam.position.x + horLim),
            Random.Range(0, trCam.position.y + vertLemUp), zPoz);
        SetOrders();
    }
    public void SetOrders()
    {
        // Only depths above 687 use "Back 5", which the random range up to 649 never reaches. The
        // final scene always uses "Back 4".
        if(zPoz > 687)
        {
            spren.sortingLayerName = "Back 5";
        }
        else
        {
            spren.sortingLayerName = "Back 4";
        }
        if (finalscene)
        {
            spren.sortingLayerName = "Back 4";
        }
        // Farther planes draw behind nearer ones. Particle renderers draw one order in front, and
        // each extra sprite is offset by its matching shiftorders entry, so shiftorders needs at
        // least as many entries as sprenses.
        spren.sortingOrder = -zPoz;
        if (psren.Length != 0)
        {
            foreach (ParticleSystemRenderer psr in psren)
            {
                psr.sortingOrder = -zPoz + 1;
            }
        }

        if (sprenses.Length != 0)
        {
            for (int i = 0; i < sprenses.Length; i++)
            {
                sprenses[i].sortingOrder = -zPoz + shiftorders[i];
            }
        }
    }
    public void RestartMoving()
    {
        if (!notrandomZ)
        {
            zPoz = Random.Range(300, 650);
        }
        else
        {
            zPoz = (int)tr.position.z;
        }
        horLim = ((zPoz - 300) * 1.1f) + 520;
        if (!finalscene)
        {
            // Respawns use 0.4 per depth unit here, so zPoz 400 gives 210 instead of the 220 set
            // in Start outside the final scene.
            vertLemUp = ((zPoz - 300) * 0.4f) + 170;
        }
        else
        {
            vertLemUp = ((zPoz - 300) * 0.5f) + 270;
        }
        tr.position = new Vector3(trCam.position.x - horLim,
            Random.Range(0, trCam.position.y + vertLemUp), zPoz);
        SetOrders();
    }

    void Update()
    {
        if(tr.position.x < (trCam.position.x + horLim))
        {
            // The target lies 100 past the right limit, so MoveTowards keeps going until the check
            // above sends the plane to RestartMoving.
            tr.position = Vector3.MoveTowards(tr.position,
            new Vector3(trCam.position.x + horLim + 100, tr.position.y, zPoz), Time.deltaTime * speed);
        }
        else
        {
            RestartMoving();
        }
    }
}
