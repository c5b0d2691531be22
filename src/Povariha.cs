using UnityEngine;

/// <summary>
/// The cook whom the steam valve saves: Ventil sets steam when the steam goes off and asks her to
/// check her status.
/// </summary>
public class Povariha : MonoBehaviour
{
    public bool saved;
    public bool steam;

    public void CheckStatus()
    {
        if (steam)
        {
            saved = true;
        }
    }
}
