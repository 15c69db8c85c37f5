/*
 * SetUpBar starts the bar; each Update then shows remaining minutes over total minutes, clamped to
 * 0..1, so 3 of 12 minutes left gives 0.25.
 */
using UnityEngine;
using System;

// 遊戲時間條：隨剩餘時間減少，時間到時執行一次 endAction
public class TimeBar : MonoBehaviour {
	public UIProgressBar mBar;
	public EventDelegate endAction;

	DateTime mEndTime;
	float mMinutes;
	bool isRunning = false;

	public void SetUpBar(DateTime _endTime, float _minutes){
		mEndTime = _endTime;
		mMinutes = _minutes;
		mBar.value = 1f;
		isRunning = true;
	}

	public void Stop(){
		isRunning = false;
	}

	void Update(){
		if(!isRunning)
			return;
		// Uses local wall-clock time, so changing the device clock moves the bar.
		double remainMinutes = (mEndTime - DateTime.Now).TotalMinutes;
		mBar.value = Mathf.Clamp01((float)(remainMinutes / mMinutes));
		if(remainMinutes <= 0){
			isRunning = false;
			if(endAction != null)
				endAction.Execute();
		}
	}
}
