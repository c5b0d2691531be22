/*
 * Shifts this eye toward trHellic by the offset from trMainEye divided by 220, limited to _clamp
 * units.
 */
using UnityEngine;

public class MozgEyesFollow : MonoBehaviour
{
	private void Start()
	{
		tr = GetComponent<Transform>();
	}

	private void Update()
	{
		Vector2 offset = -trMainEye.position + trHellic.position;
		offset /= 220f;
		tr.localPosition = offset;
		// For example, an offset of 110 units gives 0.5, which is cut to 0.3. z ends at 0.
		tr.localPosition = Vector2.ClampMagnitude(tr.localPosition, _clamp);
	}

	public float _clamp = 0.3f;

	public Transform tr;

	public Transform trMainEye;

	public Transform trHellic;
}
