/*
 * Only exposes one serialized GameObject reference; it has no behaviour of its own.
 */
using UnityEngine;

public class CarZavod : MonoBehaviour
{
    public GameObject hhh;
}
