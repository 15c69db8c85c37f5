/*
 * Animates a numeric label from its current value toward a target and slows down as it nears the
 * end. SetUpValue sets the shown value at once. UpdateValue adds to the pending amount and fixes
 * the start and target values. After an optional delay, Update moves the value with Lerp, with
 * speed falling from speedMax to speedMin as progress grows. The actionWhenEnd callbacks run when
 * the target is reached, or at once when zero is added.
 */
using UnityEngine;
using System.Collections;

public class ValueChanging : MonoBehaviour {
	public UILabel valueLb;
	float currentVal;
	float oldCurrentVal;
	[HideInInspector] public float finalTarVal;
	float startVal;
	float addedVal;

	float time = 0;
	float speed = 0;
	bool isChanging = false;
	public float speedMax = 1;
	public float speedMin = 0.1f;
	
	public System.Collections.Generic.List<EventDelegate> actionWhenEnd = new System.Collections.Generic.List<EventDelegate>();
	
	public void SetUpValue(int _currentVal)
	{
		isChanging = false;
		addedVal = 0;
		currentVal = _currentVal;
		valueLb.text = ((int)currentVal).ToString();
	}
	
	public void UpdateValue(int _addedVal, float delayStart = 0)
	{
		if (_addedVal == 0)
		{
			EventDelegate.Execute(actionWhenEnd);
			return;
		}
		
		
		time = 0;
		// The pending amount accumulates. At 50 on the way to 100, addedVal is about 50, so adding
		// 20 restarts the animation from 50 toward 120.
		addedVal += _addedVal;
		startVal = currentVal;
		finalTarVal = currentVal + addedVal;
		
		valueLb.text = ((int)currentVal).ToString();
		StartCoroutine(StartUpdateBarDelay(delayStart));
	}
	
	IEnumerator StartUpdateBarDelay(float delay)
	{
		yield return new WaitForSeconds (delay);
		isChanging = true;
	}
	
	void Update()
	{	if (!isChanging)
			return;
		// Progress runs from 0 at the start to 1 at the target. Halfway through with the default
		// values, speed is Lerp(1, 0.1, 0.5) = 0.55.
		speed = Mathf.Lerp(speedMax, speedMin, Mathf.Abs(currentVal - startVal)/Mathf.Abs(finalTarVal - startVal));
		oldCurrentVal = currentVal;
		// The step is fixed per frame and not scaled by frame time. At speed 1, time reaches 1
		// after about 34 frames.
		time += 0.03f * speed;
		currentVal = Mathf.Lerp(startVal, finalTarVal, time);
		// Keeps addedVal equal to the distance left, which the next UpdateValue call builds on.
		addedVal -= currentVal - oldCurrentVal;
		
		// Stops once the value reaches or passes the target in either direction, then sets it to
		// the target exactly.
		if (startVal == finalTarVal || currentVal >= finalTarVal && startVal < finalTarVal || currentVal <= finalTarVal && startVal > finalTarVal)
		{
			isChanging = false;
			currentVal = finalTarVal;
			addedVal = 0;
			
			EventDelegate.Execute(actionWhenEnd);
		}
		valueLb.text = ((int)currentVal).ToString();
	}
}
