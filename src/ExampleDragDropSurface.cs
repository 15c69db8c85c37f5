using UnityEngine;

/// <summary>
/// This example script shows how to create drop-able surfaces that items can be moved onto.
/// </summary>

[AddComponentMenu("NGUI/Examples/Drag and Drop Surface (Example)")]
public class ExampleDragDropSurface : MonoBehaviour
{
	/// <summary>Whether objects placed on this surface are rotated to match the surface normal.</summary>

	public bool rotatePlacedObject = false;
}
