/*
 * Moves the object along world X on a cosine between -3 and 3, with a random phase and speed per
 * instance, and flips its X scale by direction.
 */
using UnityEngine;

public class DungeonCharacterAnimator : MonoBehaviour
{

    private float _initialRandomTime;
    private float _randomSpeed;

    void Start()
    {
        _initialRandomTime = Random.Range(0.0f, 3.0f);
        _randomSpeed = Random.Range(1.0f, 1.7f);
    }

    void Update()
    {
        float time = Time.time * _randomSpeed + _initialRandomTime;

        transform.position = new Vector3(Mathf.Cos(time) * 3.0f, transform.position.y, transform.position.z);
        // In the first half of each 2π cycle the cosine falls, so the object heads toward -X with
        // positive scale; otherwise the scale is mirrored.
        if (time % (2 * Mathf.PI) < Mathf.PI) {
            transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        } else {
            transform.localScale = new Vector3(-0.5f, 0.5f, 0.5f);
        }
    }


}
