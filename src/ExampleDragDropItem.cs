/*
 * A draggable NGUI item that, when dropped on an object with ExampleDragDropSurface, creates its
 * prefab as a child of that surface at the drop point and removes itself. Any other drop falls
 * back to the base drag-and-drop behaviour.
 */
using UnityEngine;

/// <summary>
/// This example script shows how to create items that can be dragged from one panel to another.
/// For this example drag and drop ItemRow (1) into EquippedBonus (1).
/// </summary>

[AddComponentMenu("NGUI/Examples/Drag and Drop Item (Example)")]
public class ExampleDragDropItem : UIDragDropItem
{
	/// <summary>This prefab will be instantiated when the item is dropped on its surface.</summary>

	public GameObject prefab;

	/// <summary>
	/// Instantiate the prefab and place it on top of the surface.
	/// </summary>

	protected override void OnDragDropRelease (GameObject surface)
	{
		if (surface != null)
		{
			ExampleDragDropSurface dds = surface.GetComponent<ExampleDragDropSurface>();

			if (dds != null)
			{
				GameObject child = NGUITools.AddChild(dds.gameObject, prefab);
				child.transform.localScale = dds.transform.localScale;

				// Set the item's position and rotation
				Transform t = child.transform;
				t.position = UICamera.lastWorldPosition;

				if (dds.rotatePlacedObject)
				{
					// LookRotation points the object's forward along the hit normal. The extra 90°
					// turn about X then brings its up axis onto the normal.
					t.rotation = Quaternion.LookRotation(UICamera.lastHit.normal) * Quaternion.Euler(90f, 0f, 0f);
				}

                // Destroy this icon as it has now been moved into its new spot
                NGUITools.Destroy(gameObject);
				return;
			}
		}
		// This is reached only when the drop target has no ExampleDragDropSurface; a successful
		// placement returns earlier.
		base.OnDragDropRelease(surface);
	}
}
