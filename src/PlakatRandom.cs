/*
 * Each enable picks a random board sprite and, independently, a random red overlay sprite.
 */
using UnityEngine;

public class PlakatRandom : MonoBehaviour
{
    public SpriteRenderer sprenMain;
    public SpriteRenderer sprenRed;
    public Sprite[] spBoard;
    public Sprite[] spRed;

    public void OnEnable()
    {
        sprenMain.sprite = spBoard[Random.Range(0, spBoard.Length)];
        sprenRed.sprite = spRed[Random.Range(0, spRed.Length)];
    }
}
