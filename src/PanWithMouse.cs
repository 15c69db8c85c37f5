/*
 * Tilts this object slightly toward the pointer. The last event position is mapped to the range
 * −1..1 around the screen centre, smoothed over time, and turned into yaw and pitch relative to
 * the starting rotation.
 */
using UnityEngine;

/// <summary>
/// Simple example script of how a camera can be rotated using the mouse.
/// </summary>

[AddComponentMenu("NGUI/Examples/Pan With Mouse")]
public class PanWithMouse : MonoBehaviour
{
	/// <summary>The higher the value, the lower the camera will go.</summary>

	public Vector2 degrees = new Vector2(5f, 3f);
	public float range = 1f;

	Transform mTrans;
	Quaternion mStart;
	Vector2 mRot = Vector2.zero;

	void Start ()
	{
		mTrans = transform;
		mStart = mTrans.localRotation;
	}

	void Update ()
	{
		float delta = RealTime.deltaTime;

		Vector3 pos = UICamera.lastEventPosition;

		float halfWidth = Screen.width * 0.5f;
		float halfHeight = Screen.height * 0.5f;

		// range is kept at 0.1 or more, so it never divides by zero. Smaller values reach the full
		// tilt closer to the centre.
		if (range < 0.1f) range = 0.1f;

		// Example: on a 1920-wide screen with the pointer at x=1440 and range 1, x = 480/960 =
		// 0.5, which gives 2.5° of yaw with degrees.x = 5. With range 0.5, x = 1, which gives the
		// full 5°.
		float x = Mathf.Clamp((pos.x - halfWidth) / halfWidth / range, -1f, 1f);
		float y = Mathf.Clamp((pos.y - halfHeight) / halfHeight / range, -1f, 1f);

		// Each frame moves mRot toward the target by delta×5, so at 60 fps it covers about a
		// twelfth of the remaining distance.
		mRot = Vector2.Lerp(mRot, new Vector2(x, y), delta * 5f);

		mTrans.localRotation = mStart * Quaternion.Euler(-mRot.y * degrees.y, mRot.x * degrees.x, 0f);
	}
}
