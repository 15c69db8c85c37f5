/*
 * Shows the pet's remaining energy as a slider value: hours left until the no-energy time, divided
 * by NoEnergyHour minus HungryHour, clamped to 0 to 1. SetUpBar sets the deadline and recalculates
 * once a minute. UpdateBar adds hours, keeps the same cap as the pet, and starts an animation that
 * Update runs.
 */
using UnityEngine;
using System;

public class EnergyBar : MonoBehaviour {
	public float speed = 2;
	public UISlider mBar;
	private DateTime mNoEnergyTime;
	private int statisfyHour;
	
	private bool isAnimating = false;
	private float tarBarValue;
	private float oriBarValue;
	private float aniTime = 0;
	
#region Set Up
	public void SetUpBar(DateTime _noEnergyTime){
		mNoEnergyTime = _noEnergyTime;
		// Example: if NoEnergyHour exceeds HungryHour by 18, having 9 hours left fills half the
		// bar.
		statisfyHour = GameDataTable.NoEnergyHour - GameDataTable.HungryHour;
		CalBar();
		
		CancelInvoke("CalBar");
		InvokeRepeating("CalBar", 60,60);
	}
	
	private void CalBar(){
		// An unset deadline or one already passed shows an empty bar.
		if(mNoEnergyTime == DateTime.MinValue || DateTime.Now >= mNoEnergyTime){			// means first time load
			mBar.value = 0;
		}else{
			mBar.value = Mathf.Clamp01((float)((mNoEnergyTime - DateTime.Now).TotalHours / statisfyHour));
		}
	}
	
	public void UpdateBar(double _addHours){
		// Restarting the minute timer keeps the periodic recalculation from landing partway
		// through the animation.
		CancelInvoke("CalBar");
		InvokeRepeating("CalBar", 60,60);
		
		if(mNoEnergyTime < DateTime.Now){
			mNoEnergyTime = DateTime.Now;
		}
		
		oriBarValue = mBar.value = Mathf.Clamp01((float)((mNoEnergyTime - DateTime.Now).TotalHours / statisfyHour));
		
		mNoEnergyTime = mNoEnergyTime.AddHours(_addHours);
		if(mNoEnergyTime > DateTime.Now.AddHours(GameDataTable.NoEnergyHour)){
			mNoEnergyTime = DateTime.Now.AddHours(GameDataTable.NoEnergyHour);
		}
		
		tarBarValue = Mathf.Clamp01((float)((mNoEnergyTime - DateTime.Now).TotalHours / statisfyHour));
		
		aniTime = 0;
		isAnimating = true;
	}
#endregion
	
	void Update(){
		if(isAnimating){
			// With speed 2 the lerp reaches its target in half a second.
			aniTime += Time.deltaTime * speed;
			mBar.value = Mathf.Lerp(oriBarValue, tarBarValue, aniTime);
			
			if(mBar.value >= tarBarValue){
				isAnimating = false;
			}
		}
	}
	
	[ContextMenu("TestAdd")]
	public void Test(){
		UpdateBar(4);
	}
}
