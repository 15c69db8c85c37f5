/*
 * Each frame, turns this object a fraction of the way toward a target, so it follows the target
 * smoothly rather than snapping to it.
 */
using UnityEngine;

/// <summary>
/// Example script showing how one object can look at the other.
/// </summary>

[AddComponentMenu("NGUI/Examples/Look At Target")]
public class LookAtTarget : MonoBehaviour
{
	/// <summary>Level of smoothness of the movement. The higher the value, the faster it will reach the target.</summary>

	public float speed = 8f;

	/// <summary>Target that the object will smoothly look at.</summary>

	public Transform target;

	public int level = 0;
	Transform mTrans;

	void Start () { mTrans = transform; }

	/// <summary>
	/// Runs in LateUpdate so that it sees the target's position after this frame's movement.
	/// Example: with speed 8 at 60 fps, the factor is 8/60 ≈ 0.13 of the remaining angle per frame.
	/// </summary>
	void LateUpdate ()
  {
    if (target != null)
    {
      // Direction from this object to the target object
      Vector3 offset = target.position - mTrans.position;
      // When the target is closer than 0.001, the rotation is left unchanged, since a near-zero
      // direction gives no usable look rotation.
      float mag = offset.magnitude;

      // If there is some offset, align rotation
      if (mag > 0.001f)
      {
        // Figure out the desired rotation
        Quaternion towardTarget = Quaternion.LookRotation(offset);

        // Smoothly rotate towards it
        mTrans.rotation = Quaternion.Slerp(mTrans.rotation, towardTarget, Mathf.Clamp01(speed * Time.deltaTime));
      }
    }
  }
}
