using UnityEngine;

/// <summary>
/// Shakes the camera it sits on: for the duration the camera takes a random offset on the chosen
/// axes that fades to nothing, then it is put back where it was. The static Shake works on the
/// main camera.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public enum ShakeMode { OnlyX, OnlyY, OnlyZ, XY, XZ, XYZ };
    public float elapsed;
    public float i_Duration;
    public float i_Power;
    public float percentComplete = 1f;
    public ShakeMode i_Mode;
    public Vector3 originalPos;

    // The axes each ShakeMode moves, in the enum's order.
    static readonly Vector3[] Axes =
    {
        new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1),
        new Vector3(1, 1, 0), new Vector3(1, 0, 1), new Vector3(1, 1, 1)
    };

    public static void Shake(float duration, float power, ShakeMode mode)
    {
        Camera cam = Camera.main;
        if (cam == null)
        {
            return;
        }
        CameraShake shaker = cam.GetComponent<CameraShake>();
        if (shaker == null)
        {
            shaker = cam.gameObject.AddComponent<CameraShake>();
        }
        shaker.StartShake(duration, power, mode);
    }

    public void Shake(float duration, float power)
    {
        StartShake(duration, power, ShakeMode.XYZ);
    }

    void StartShake(float duration, float power, ShakeMode mode)
    {
        // The rest position is taken only when no shake is running, so that a shake started
        // mid-shake does not take the shifted position as its base.
        if (percentComplete == 1f) originalPos = transform.localPosition;
        i_Mode = mode;
        elapsed = 0.0f;
        i_Duration = duration;
        i_Power = power;
        percentComplete = 0f;
    }

    void LateUpdate()
    {
        if (percentComplete == 1f)
        {
            return;
        }
        elapsed += Time.deltaTime;
        percentComplete = Mathf.Clamp01(elapsed / i_Duration);
        if (percentComplete == 1f)
        {
            transform.localPosition = originalPos;
            return;
        }
        Vector3 randomPoint = Random.insideUnitSphere * (i_Power * (1f - percentComplete));
        transform.localPosition = originalPos + Vector3.Scale(randomPoint, Axes[(int)i_Mode]);
    }
}
