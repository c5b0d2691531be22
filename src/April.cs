/*
 * Flickers between three mouth objects at short random intervals, keeping exactly one active at a
 * time.
 */
using UnityEngine;

public class April : MonoBehaviour
{
    private float timer;
    public GameObject mouth1;
    public GameObject mouth2;
    public GameObject mouth3;

    private void Update()
    {
        // timer starts at 0, so the first Update picks a mouth at once.
        if (timer <= 0)
        {
            ChangeMouth();
            return;
        }
        timer -= Time.deltaTime;
    }
    private void ChangeMouth()
    {
        mouth1.SetActive(false);
        mouth2.SetActive(false);
        mouth3.SetActive(false);
        // The integer overload excludes its upper bound, so this returns 1, 2 or 3.
        switch (Random.Range(1, 4))
        {
            case 1: mouth1.SetActive(true); break;
            case 2: mouth2.SetActive(true); break;
            case 3: mouth3.SetActive(true); break;
        }
        // Each mouth is held for 0.05 to 0.2 seconds.
        timer = Random.Range(0.05f, 0.2f);
    }

}
