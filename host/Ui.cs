/*
 * Helpers that make in code what editor scene files would hold. Obj creates and places an object,
 * and the other helpers build on it by adding and setting up one component. Clickable adds the
 * collider, button and click sound that Player's click needs, and Button adds an optional label on
 * top of Clickable.
 */
using UnityEngine;

/// <summary>What the editor's scene files would hold, made in code: objects, widgets and buttons.</summary>
public static class Ui
{
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		// The parent is set with worldPositionStays false, and the position is set afterwards as
		// local. A null parent leaves the object as a scene root.
		if (parent) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	public static T Add<T>(string name, GameObject parent, float x = 0, float y = 0) where T : Component
	{
		return Obj(name, parent, x, y).AddComponent<T>();
	}

	public static UILabel Label(string name, GameObject parent, string text = "", float x = 0, float y = 0)
	{
		UILabel label = Add<UILabel>(name, parent, x, y);
		label.text = text;
		return label;
	}

	public static UISprite Sprite(string name, GameObject parent, string sprite, float x = 0, float y = 0)
	{
		UISprite s = Add<UISprite>(name, parent, x, y);
		s.spriteName = sprite;
		return s;
	}

	/// <summary>Makes the object a button: a collider, a UIButton whose onClick calls the handler, the click sound.</summary>
	public static GameObject Clickable(GameObject go, EventDelegate.Callback onClick)
	{
		// Clickable adds the BoxCollider that Reachable checks for.
		go.AddComponent<BoxCollider>();
		UIButton button = go.AddComponent<UIButton>();
		// A null handler still gives the object its collider, button and sound. The button simply
		// calls nothing.
		if (onClick != null) EventDelegate.Add(button.onClick, onClick);
		go.AddComponent<SystemPlaySound>().audioClip = Resources.Load<AudioClip>("Sounds/btn_click2");
		return go;
	}

	public static GameObject Button(string name, GameObject parent, EventDelegate.Callback onClick, string text = null, float x = 0, float y = 0)
	{
		GameObject go = Clickable(Obj(name, parent, x, y), onClick);
		// The text goes on a UILabel on the button's own object, not on a child.
		if (text != null) go.AddComponent<UILabel>().text = text;
		return go;
	}

	public static ValueChanging Counter(string name, GameObject parent, float x = 0, float y = 0)
	{
		ValueChanging counter = Add<ValueChanging>(name, parent, x, y);
		// The counter's label is on its own object.
		counter.valueLb = counter.gameObject.AddComponent<UILabel>();
		return counter;
	}

	public static TweenPosition Tween(GameObject go, Vector3 from, Vector3 to, float duration)
	{
		TweenPosition tween = go.AddComponent<TweenPosition>();
		tween.from = from;
		tween.to = to;
		tween.duration = duration;
		// Each tween is created disabled, so it does not run until its owner enables it.
		tween.enabled = false;
		return tween;
	}

	public static LifeStagePosition Stages(GameObject go, float y1, float y2, float y3)
	{
		LifeStagePosition stages = go.AddComponent<LifeStagePosition>();
		stages.mPos_stage1 = new Vector3(0, y1, 0);
		stages.mPos_stage2 = new Vector3(0, y2, 0);
		stages.mPos_stage3 = new Vector3(0, y3, 0);
		return stages;
	}

	/// <summary>
	/// Each clip is one second long: 44100 samples, one channel, at 44100 Hz, not streamed.
	/// </summary>
	public static AudioClip Clip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }
}
