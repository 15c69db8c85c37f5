/*
 * Plays a sound effect through AudioManager when a chosen NGUI event happens on this object:
 * click, hover in or out, press or release, enable or disable. When a UIEventTrigger is present,
 * Start subscribes the handlers to it, and each handler checks the trigger type before playing.
 * Custom has no handler here, so Play must be called directly.
 */
using UnityEngine;

/// <summary>
/// Handy script that allows you to set up sound to play based on some event.
/// </summary>

public class SystemPlaySound : MonoBehaviour
{
	AudioSource source;
	AudioSource source2;

	/// <summary>
	/// Sound to be played.
	/// </summary>

	public AudioClip audioClip;

	/// <summary>
	/// What triggers the sound.
	/// </summary>

	public SystemPlaySound.Trigger trigger = Trigger.OnClick;

	/// <summary>
	/// How loud the sound will be.
	/// </summary>

	[Range(0f, 1f)]public float volume = 1f;

	/// <summary>
	/// How high the sound's pitch will be.
	/// </summary>

	[Range(0f, 2f)]public float pitch = 1f;

	/// <summary>
	/// 他のBGMに被せて鳴らしたい場合はTRUE
	/// </summary>

	public bool duckBGM = false;

	/// <summary>
	/// The last hover or press state seen. Repeats of the same state are ignored.
	/// </summary>
	bool mIsOver = false;
	/// <summary>
	/// Sounds play only while this component is enabled and, if the object has a UIButton, only
	/// while that button is enabled.
	/// </summary>
	bool canPlay { get { return enabled && (GetComponent<UIButton>() == null || GetComponent<UIButton>().isEnabled); } }

	/// <summary>
	/// Register extra 'On' events.
	/// </summary>

	void Start()
	{
		UIEventTrigger trig = GetComponent<UIEventTrigger>();
		// Without a UIEventTrigger, nothing is subscribed here.
		if (trig == null) return;

		switch (trigger)
		{
			case Trigger.OnClick:
				trig.onClick.Add(new EventDelegate(OnClick));
				break;
			case Trigger.OnMouseOver:
			case Trigger.OnMouseOut:
        // Both hover events are subscribed for either hover trigger. OnHover then keeps only the
        // direction that matches.
        trig.onHoverOver.Add(new EventDelegate(() => OnHover(true)));
        trig.onHoverOut.Add(new EventDelegate(() => OnHover(false)));
        break;

			case Trigger.OnPress:
			case Trigger.OnRelease:
        trig.onPress.Add(new EventDelegate(() => OnPress(true)));
        trig.onRelease.Add(new EventDelegate(() => OnPress(false)));
        break;
		}

    // Select and deselect are subscribed for every trigger type, so controller navigation can act
    // as hover.
    trig.onSelect.Add(new EventDelegate(() => OnSelect(true)));
		trig.onDeselect.Add(new EventDelegate(() => OnSelect(false)));
	}

	// 有効状態になった時
	void OnEnable()
	{
		if(trigger == Trigger.OnEnable)	Play();
	}

	// 無効状態になった時
	void OnDisable()
	{
		if(trigger == Trigger.OnDisable)	Play();
	}

	public void OnHover (bool isOver)
	{
		// For OnMouseOver, a repeated hover state is ignored, so each entry plays once.
		if (trigger == Trigger.OnMouseOver)
		{
			if (mIsOver == isOver) return;
			mIsOver = isOver;
		}

		if (canPlay && ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut)))
			Play();
	}

	public void OnPress (bool isPressed)
	{
		if (trigger == Trigger.OnPress)
		{
			if (mIsOver == isPressed) return;
			mIsOver = isPressed;
		}

		if (canPlay && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)))
			Play();
	}

	public void OnClick ()
	{
		if (canPlay && trigger == Trigger.OnClick) Play();
	}

	public void OnSelect (bool isSelected)
	{
		if (!canPlay) return;
		// Deselect always counts as hover-out. Select counts as hover-in only with a controller,
		// where selection takes the place of the pointer.
		if (!isSelected || UICamera.currentScheme == UICamera.ControlScheme.Controller)
			OnHover(isSelected);
	}

	public void Play ()
	{
		// Without an AudioManager instance, nothing plays.
		if (AudioManager.share)
		{
			AudioManager.share.playSoundOneShot(audioClip, volume, pitch, 0.01f, duckBGM);
		}
	}

	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		Custom,
        OnEnable,
        OnDisable,
    }
}
