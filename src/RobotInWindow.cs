/*
 * Aims two transforms at trGO every frame. Once StartAngry is called, it also shows the angry
 * face, turns the brows and plays a sound whose pitch changes at random times. OnEnable returns to
 * the calm face and stops the sound.
 */
using UnityEngine;

public class RobotInWindow : MonoBehaviour
{
    private Vector2 _direction,_direction2;
    public Transform _transform, _transform2;
    public Transform trGO;
    private float _angle,_angle2;
    public AudioSource sor;
    public GameObject lids,mouth;
    public Transform trBr_l, trBr_r;

    public bool angry;

    float tmr;

    private void OnEnable()
    {
        angry = false;
        lids.SetActive(false);
        mouth.SetActive(false);
        trBr_l.rotation = Quaternion.identity;
        trBr_r.rotation = Quaternion.identity;
        sor.Stop();
    }

    public void StartAngry()
    {
        angry = true;
        lids.SetActive(true);
        mouth.SetActive(true);
        trBr_l.localRotation = Quaternion.AngleAxis(-90, Vector3.forward);
        trBr_r.localRotation = Quaternion.AngleAxis(90, Vector3.forward);
        sor.Play();
    }
    void Update()
    {
        
        // Atan2 of the unit direction gives the heading in degrees from +x, so a target straight
        // above gives 90; each part's x axis ends up pointing at trGO.
        _direction = ((Vector2)trGO.position - (Vector2)_transform.position).normalized;
        _angle = Mathf.Atan2(_direction.y, _direction.x) * Mathf.Rad2Deg;
        _transform.rotation = Quaternion.AngleAxis(_angle, Vector3.forward);

        _direction2 =  ((Vector2)trGO.position - (Vector2)_transform2.position).normalized;
        _angle2 = Mathf.Atan2(_direction2.y, _direction2.x) * Mathf.Rad2Deg;
        _transform2.rotation = Quaternion.AngleAxis(_angle2, Vector3.forward);

        if (angry)
        {
            // Re-rolls the pitch in [0.7, 1.2] and then waits 0.2–4 s before the next change.
            if (tmr <= 0)
            {
                sor.pitch = Random.Range(0.7f, 1.2f);
                tmr = Random.Range(0.2f, 4f);
            }
            else
            { tmr -= Time.deltaTime; }
        }

    }
    
}
