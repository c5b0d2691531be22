/*
 * Spawns boxes from a fixed pool onto a conveyor: one when enabled and then one every time
 * seconds, each placed at startPoint with zero velocity, taken from the array in turn. Boxes on
 * layer 12 that enter this trigger are deactivated and free a slot, so no more spawns happen while
 * the active count equals the pool size.
 */
using UnityEngine;

public class BoxKonveerQueueController : MonoBehaviour
{
    public float time = 3;
    public GameObject[] gObjArr;
    public GameObject startPoint;

    private int activeBoxCount;
    private int unactiveBoxCount;
    private int index;

    private float timer;

    private void OnEnable()
    {
        activeBoxCount = 0;

        index = 0;

        timer = time;

        foreach (GameObject box in gObjArr)
        {
            box.SetActive(false);
        }

        UpdateBoxQueue();
    }

    private void Update()
    {
        // A time of zero or less turns off timed spawning, leaving only the box spawned on enable.
        if (time > 0)
        {
            timer -= Time.deltaTime;

            if (timer <= 0)
            {
                timer = time;
                UpdateBoxQueue();
            }
        }
    }

    private void UpdateBoxQueue()
    {
        // Once the active count reaches the pool size, timer ticks pass without spawning until the
        // trigger removes a box and lowers the count.
        if (activeBoxCount < gObjArr.Length)
        {
            if (gObjArr.Length == 0)
            {
                return;
            }
            else if (gObjArr.Length == 1)
            {
                index = 0;

                gObjArr[index].SetActive(true);

                if (startPoint)
                {
                    gObjArr[index].transform.position = startPoint.transform.position;
                    gObjArr[index].GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                }
            }
            else
            {
                gObjArr[index].SetActive(true);

                if (startPoint)
                {
                    gObjArr[index].transform.position = startPoint.transform.position;
                    gObjArr[index].GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                }

                index++;
                if (index == gObjArr.Length)
                {
                    index = 0;
                }
            }

            activeBoxCount++;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 12)
        {
            collision.gameObject.SetActive(false);
            activeBoxCount--;
        }
    }
}
