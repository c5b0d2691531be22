/*
 * Moves a vehicle sprite either straight from trLineStart to trLineEnd or around a loop of
 * waypoints, and each time a run restarts it repaints its parts and picks a new load. Awake
 * records the start position and starts a randomly chosen sound clip, and OnEnable puts the object
 * back there and aims it at the first waypoint. FixedUpdate advances the position every physics
 * tick. On reaching the line end or the last waypoint it jumps back and calls RestartFunc, which
 * draws a palette from scrMain and toggles the cargo and cover objects.
 */
using UnityEngine;

public class CAR_Big_Zavod : MonoBehaviour
{
    public int directmult;
    public AudioSource sor;
    public AudioClip[] clip;
    /// <summary>
    /// A cover index drawn above this value also shows a random cargo piece, while an index at or
    /// below it shows the cover alone.
    /// </summary>
    public int coverLimit;
    public SpriteRenderer[] sprenColorsParts;
    public GameObject[] cargo;
    public GameObject[] covers;
    public CarMovingAndColor scrMain;
    public Transform[] poses;
    public Transform curpos;
    public Transform tr;
    public int count;
    public Vector3 startpos;
    public float speed;
    public float angleshift;
    /// <summary>
    /// Velocity state for Mathf.SmoothDampAngle, kept between ticks so the turn eases instead of
    /// snapping.
    /// </summary>
    float curVelos;
    /// <summary>
    /// When true, the waypoint path and rotation are skipped and the object only slides along the
    /// line.
    /// </summary>
    public bool linemove;
    public bool stoped;
    public Transform trLineStart;
    public Transform trLineEnd;

    private void Awake()
    {
        tr = GetComponent<Transform>();
        startpos = transform.position;
        if (sor != null)
        {
            // The int overload of Random.Range excludes its upper bound, so each index of clip can
            // be drawn, for example 0 to 2 for three clips.
            sor.clip = clip[Random.Range(0, clip.Length)];
            sor.volume = 0.7f;
            sor.Play();
        }
    }

    public void OnEnable()
    {
        // Relies on Awake having stored tr and startpos; Awake runs before the first OnEnable.
        tr.position = startpos;
        count = 0;
        if (poses.Length != 0)
        {
            // A freshly enabled car heads for poses[0] first, before the regular loop starts.
            curpos = poses[0];
        }
        RestartFunc();
    }

    private void FixedUpdate()
    {
        if (stoped) return;
        if (linemove)
        {
            // Coming within 0.3 units of the end counts as arrival: the car teleports to the start
            // and gets new colours and load, so the line repeats endlessly.
            if (Vector2.Distance(tr.position, trLineEnd.position) < 0.3f)
            {
                tr.position = trLineStart.position;
                RestartFunc();
            }
            else
            {
                // MoveTowards never overshoots, so each tick moves at most speed × fixedDeltaTime.
                tr.position = Vector3.MoveTowards
                    (tr.position, trLineEnd.position, (speed) * Time.fixedDeltaTime);
            }
            return;
        }
        tr.position = Vector3.MoveTowards(tr.position, curpos.position, (speed) * Time.fixedDeltaTime);
        // The direction is taken after the move, so it points from the new position to the current
        // waypoint.
        Vector2 dir = (curpos.position - tr.position).normalized;
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        // Angles below -90 or above 90 are turned by 180 so the sprite does not end up upside
        // down. For example, -135 becomes 45 and 135 becomes -45.
        if (angle < -90)
        {
            angle += 180;
        }
        else if (angle > 90)
        {
            angle -= 180;
        }
        // The z angle eases toward the target angle with a 0.5-second smooth time, using curVelos.
        tr.eulerAngles = new Vector3(tr.rotation.x, tr.rotation.y, Mathf.SmoothDampAngle(tr.eulerAngles.z, angle, ref curVelos, 0.5f));

        if (Vector2.Distance(tr.position, curpos.position) < 0.3f)
        {
            if (count != poses.Length - 1)
            {
                count++;
                curpos = poses[count];
            }
            else
            {
                // After the last waypoint the car jumps to poses[0] and aims at poses[1], so
                // poses[0] is only a spawn point. With four poses it goes 0→1→2→3, then teleports
                // to 0 with count 1 and heads for 1.
                curpos = poses[1];
                count = 1;
                tr.position = poses[0].position;
                RestartFunc();
            }
        }
    }

    public void RestartFunc()
    {
        // Yields 0 to 10, one value per palette; 10 falls to the default case.
        int colorset = Random.Range(0, 11);
        Color[] curcolors;
        switch (colorset)
        {
            case 0:
                curcolors = scrMain.colors_00;
                break;
            case 1:
                curcolors = scrMain.colors_01;
                break;
            case 2:
                curcolors = scrMain.colors_02;
                break;
            case 3:
                curcolors = scrMain.colors_03;
                break;
            case 4:
                curcolors = scrMain.colors_04;
                break;
            case 5:
                curcolors = scrMain.colors_05;
                break;
            case 6:
                curcolors = scrMain.colors_06;
                break;
            case 7:
                curcolors = scrMain.colors_07;
                break;
            case 8:
                curcolors = scrMain.colors_08;
                break;
            case 9:
                curcolors = scrMain.colors_09;
                break;
            default:
                curcolors = scrMain.colors_10;
                break;
        }
        for (int i = 0; i < sprenColorsParts.Length; i++)
        {
            // Each part draws its own colour from the palette, so the parts of one car can differ.
            sprenColorsParts[i].color = curcolors[Random.Range(0, curcolors.Length)];
        }
        // Every cargo piece is hidden first, so at most one shows after the restart.
        foreach (GameObject piece in cargo)
        {
            if (piece.activeInHierarchy)
            {
                piece.SetActive(false);
            }
        }
        if (covers.Length != 0)
        {
            foreach (GameObject cover in covers)
            {
                if (cover.activeInHierarchy)
                {
                    cover.SetActive(false);
                }
            }
            // Example: with five covers and coverLimit 2, a curnum of 3 or 4 also shows a random
            // cargo piece, while 0 to 2 show only the cover.
            int curnum = Random.Range(0, covers.Length);
            if (curnum > coverLimit)
            {
                cargo[Random.Range(0, cargo.Length)].SetActive(true);
            }
            covers[curnum].SetActive(true);
        }
        else
        {
            // With no covers, one random cargo piece is shown.
            cargo[Random.Range(0, cargo.Length)].SetActive(true);
        }

    }
}
