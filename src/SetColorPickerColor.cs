/*
 * Copies the colour of the current UIColorPicker onto this object's widget whenever SetToCurrent
 * is called.
 */
using UnityEngine;

/// <summary>
/// This script sets the widget's color to the value of the current color picker.
/// </summary>

[RequireComponent(typeof(UIWidget))]
public class SetColorPickerColor : MonoBehaviour
{
	[System.NonSerialized] UIWidget mWidget;

	public void SetToCurrent ()
	{
		// The widget is looked up on the first call and then reused. Without a current picker, the
		// colour is left as it is.
		if (mWidget == null) mWidget = GetComponent<UIWidget>();
		if (UIColorPicker.current != null) mWidget.color = UIColorPicker.current.value;
	}
}
