/*
 * Every everyframe frames, each sprite in sprenLights jumps to a random point from pos, and
 * several may share one point.
 */
using UnityEngine;

public class LightsMoving : MonoBehaviour
{
    public SpriteRenderer[] sprenLights;
    public Transform[] pos;
    public bool[] novac;
    public int everyframe;
    private int evrfrm;

    private void OnEnable()
    {
        ChangeLightPos();
    }
    // Update is called once per frame
    void Update()
    {
        evrfrm++;
        // Compared for equality after incrementing, so an everyframe of 0 or less never matches;
        // with 3, the lights move every third frame.
        if (evrfrm== everyframe)
        {
            ChangeLightPos();
            evrfrm = 0;
        }
    }

    public void ChangeLightPos()
    {
        for (int i=0;i< sprenLights.Length; i++)
        {
            sprenLights[i].transform.position = pos[Random.Range(0, pos.Length)].position;
        }
    }
}
