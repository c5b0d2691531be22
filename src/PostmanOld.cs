using UnityEngine;

/// <summary>
/// The old postman; he grumbles (vorchanie) until KranTubePuzzle is solved.
/// </summary>
public class PostmanOld : MonoBehaviour
{
    public bool vorchanie = true;
}
