/*
 * Editor helper that turns on the renderer of every SpriteShapeRenderer found in the scene.
 */
using UnityEngine;
using UnityEngine.U2D;

public class ActivatorOfShapes : MonoBehaviour
{
	public SpriteShapeRenderer[] _listshape;

	/// <summary>
	/// Run from the component's context menu in the inspector.
	/// </summary>
	[ContextMenu("ShapeFindAndOnn")]
	public void ShapeFindAndOnn()
	{
		// Only objects that are currently active are returned, and the array replaces whatever
		// _listshape held before.
		_listshape = FindObjectsOfType<SpriteShapeRenderer>();
		foreach (SpriteShapeRenderer shape in _listshape)
		{
			shape.enabled = true;
		}
	}
}
