using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Play direction.
	/// </summary>

	public enum Direction
	{
		Reverse			= -1,
		Toggle			= 0,
		Forward			= 1,
	}

	/// <summary>
	/// How animations behave when the tween is enabled.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing		= 0,
		EnableThenPlay	= 1,
		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// How animations behave when the tween is disabled.
	/// </summary>

	public enum DisableCondition
	{
		DisableAfterReverse	= -1,
		DoNotDisable = 0,
		DisableAfterForward	= 1,
	}

	/// <summary>
	/// Standard trigger logic -- "OnX() { if(x) y; else z; }"
	/// </summary>

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
