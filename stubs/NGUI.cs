/*
 * Stand-in for the NGUI interface asset, not NGUI's code: the widgets, buttons, event triggers,
 * tweens and helpers that the game's scripts call. Events arrive through SendMessage, as NGUI
 * sends them (OnClick, OnPress, OnHover, OnSelect); the player (host/) sends them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();
	readonly Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }

	public bool Execute()
	{
		if (mCallback == null) return false;
		mCallback();
		return true;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) d?.Execute();
	}

	public static void Add(List<EventDelegate> list, Callback call) { list.Add(new EventDelegate(call)); }

	/// <summary>A copy whose target is the copied component, when the target was copied.</summary>
	internal EventDelegate Remap(IDictionary<object, object> map)
	{
		object target;
		if (mCallback == null || mCallback.Target == null || !map.TryGetValue(mCallback.Target, out target)) return this;
		return new EventDelegate((Callback)System.Delegate.CreateDelegate(typeof(Callback), target, mCallback.Method));
	}
}

public static class RealTime
{
	public static float deltaTime { get { return Time.deltaTime; } }
}

public class UIWidget : MonoBehaviour
{
	Color mColor = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;

	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }
	/// <summary>
	/// Does nothing in this stub, so anchored widgets never move; NGUI recomputes the widget's
	/// anchored rectangle here.
	/// </summary>
	public void UpdateAnchors() { }
	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = "";
	public Color effectColor = Color.black;
	public int fontSize = 20;

	static readonly Regex sMarkup = new Regex(@"\[(url=([^\]]*)|/url|-|[0-9a-fA-F]{6}|[bisu]|/[bisu])\]");

	/// <summary>
	/// The [url=…] link under a world point. The text is laid out on one line centred on the
	/// label, each visible character fontSize wide.
	/// </summary>
	public string GetUrlAtPosition(Vector3 worldPos)
	{
		var links = new List<(int from, int to, string url)>();
		int visible = 0, start = 0;
		string open = null;
		int last = 0;
		foreach (Match m in sMarkup.Matches(text ?? ""))
		{
			visible += m.Index - last;
			last = m.Index + m.Length;
			if (m.Groups[2].Success) { open = m.Groups[2].Value; start = visible; }
			else if (m.Value == "[/url]" && open != null) { links.Add((start, visible, open)); open = null; }
		}
		visible += (text ?? "").Length - last;
		float x = worldPos.x - (transform.position.x - visible * fontSize / 2f);
		if (Mathf.Abs(worldPos.y - transform.position.y) > fontSize / 2f || x < 0) return null;
		int index = (int)(x / fontSize);
		return links.Where(l => index >= l.from && index < l.to).Select(l => l.url).FirstOrDefault();
	}
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture;

	public override void MakePixelPerfect()
	{
		if (!mainTexture) return;
		width = mainTexture.width;
		height = mainTexture.height;
	}
}

public class UIInput : MonoBehaviour
{
	public string value = "";
}

public class UIProgressBar : MonoBehaviour
{
	float mValue = 1f;
	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar { }

/// <summary>Lays the active children out in rows of maxPerLine (0: one row).</summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine = 0;

	public void Reposition()
	{
		int i = 0;
		for (int c = 0; c < transform.childCount; c++)
		{
			Transform t = transform.GetChild(c);
			if (!t.gameObject.activeSelf) continue;
			int line = maxPerLine > 0 ? i / maxPerLine : 0, column = maxPerLine > 0 ? i % maxPerLine : i;
			t.localPosition = new Vector3(column * cellWidth, -line * cellHeight, 0);
			i++;
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	Vector3? mStart;
	void Awake() { mStart = transform.localPosition; }
	/// <summary>
	/// Goes back to the local position saved in Awake; NGUI instead moves the view to the start of
	/// its content's bounds.
	/// </summary>
	public void ResetPosition() { if (mStart.HasValue) transform.localPosition = mStart.Value; }
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public bool isEnabled
	{
		get
		{
			Collider col = GetComponent<Collider>();
			// A button with no collider counts as enabled here, unlike NGUI, which needs an
			// enabled collider for the button to be enabled.
			return enabled && (col == null || col.enabled);
		}
	}

	void OnClick()
	{
		if (!isEnabled) return;
		EventDelegate.Execute(onClick);
	}
}

public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onHoverOver = new List<EventDelegate>();
	public List<EventDelegate> onHoverOut = new List<EventDelegate>();
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	public List<EventDelegate> onSelect = new List<EventDelegate>();
	public List<EventDelegate> onDeselect = new List<EventDelegate>();
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void Run(List<EventDelegate> list) { EventDelegate.Execute(list); }

	void OnHover(bool isOver) { Run(isOver ? onHoverOver : onHoverOut); }
	void OnPress(bool pressed) { Run(pressed ? onPress : onRelease); }
	void OnSelect(bool selected) { Run(selected ? onSelect : onDeselect); }
	void OnClick() { Run(onClick); }
}

/// <summary>Moves localPosition from `from` to `to` over `duration`, after `delay`, then runs onFinished.</summary>
public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;
	int mDirection = 1;
	bool mStarted;
	float mStartTime, mLast;

	public void PlayForward() { Play(1); }
	public void PlayReverse() { Play(-1); }

	void Play(int direction)
	{
		mDirection = direction;
		enabled = true;
		Update();
	}

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0 ? 1f : 0f;
		transform.localPosition = Vector3.Lerp(from, to, mFactor);
	}

	void Update()
	{
		float now = Time.time;
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = now + delay;
			mLast = now;
			return;
		}
		if (now < mStartTime) { mLast = now; return; }
		mFactor = Mathf.Clamp01(mFactor + (now - Mathf.Max(mLast, mStartTime)) / Mathf.Max(duration, 0.0001f) * mDirection);
		mLast = now;
		transform.localPosition = Vector3.Lerp(from, to, mFactor);
		if (mDirection > 0 ? mFactor >= 1f : mFactor <= 0f)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}
}

public class UICamera : MonoBehaviour
{
	public enum ControlScheme { Mouse, Touch, Controller }
	public static Vector3 lastWorldPosition;
	public static Vector2 lastEventPosition;
	public static RaycastHit lastHit;
	public static ControlScheme currentScheme = ControlScheme.Mouse;
}

public class UIColorPicker : MonoBehaviour
{
	public static UIColorPicker current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	Color mValue = Color.white;

	public Color value
	{
		get { return mValue; }
		set
		{
			mValue = value;
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}
}

/// <summary>An item that the player drags; dropped where nothing takes it, it goes back where it came from.</summary>
public class UIDragDropItem : MonoBehaviour
{
	Transform mParent;

	public void StartDragging()
	{
		mParent = transform.parent;
		transform.SetParent(null);
	}

	public void Drop(GameObject surface) { OnDragDropRelease(surface); }

	/// <summary>
	/// The surface is ignored and the item returns to the parent saved by StartDragging; NGUI
	/// reparents it into a drag-drop container under the surface when there is one.
	/// </summary>
	protected virtual void OnDragDropRelease(GameObject surface)
	{
		transform.SetParent(mParent);
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		// Unlike NGUI's AddChild, the child keeps the prefab's layer instead of taking the
		// parent's.
		GameObject go = Object.Instantiate(prefab, parent.transform);
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}

	/// <summary>
	/// Only destroys the object; NGUI also detaches a game object from its parent first, so it
	/// leaves the parent's children at once.
	/// </summary>
	public static void Destroy(Object obj) { Object.Destroy(obj); }
}
