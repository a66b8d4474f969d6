/*
 * Shows a running time on a Text, counting from startTime toward finalTime, down when startTime is
 * larger and up otherwise. Elapsed time is Time.time since startTimer minus time spent paused.
 * Update refreshes the label only while running and not paused. On reaching finalTime, the timer
 * stops, pins the value to exactly finalTime and invokes onTimeEnd. A nonzero stop also marks the
 * stopped state, so that end check runs only once.
 */
using UnityEngine;
using UnityEngine.UI;


public class DCTimerNumberAnim : MonoBehaviour {

	public float startTime;
	public float finalTime;
	
	float start;
	
	float pauseStart;
	
	float stop;
	
	/// <summary>
	/// The total of completed pauses. getCurrentTime subtracts an open pause separately until
	/// resumeTimer adds it here.
	/// </summary>
	float pauseDuration;
	
	bool timerRun;
	bool pause;
	
	public Text timeText;
	public string formatString;
	
	public bool floatToFloor;
	public bool startWithEnable;
	
	public DCAction onTimeEnd;
	
	// Use this for initialization
	void Awake () {
		if(timeText == null){
			timeText = gameObject.GetComponent<Text>();
		}
	}

	void OnEnable () {
		initTimer();
		if(startWithEnable){
			startTimer();
		}
	}
	
	public float getCurrentTime(){
		// Before the first start, and after initTimer, the value is startTime itself.
		if(!timerRun && stop == 0){
			return startTime;
		}
		
		if(stop != 0){
			float gap = stop - start - pauseDuration;
			return (startTime > finalTime) ?  startTime - gap : startTime + gap;
		}
		float runningGap = Time.time - start - pauseDuration - ((pause)? Time.time - pauseStart : 0);
		return  (startTime > finalTime) ?  startTime - runningGap : startTime + runningGap;
	}
	
	void updateLable(){
		float val = getCurrentTime();
		
		if(startTime > finalTime && stop == 0)
		{
			float rest = val - finalTime;
			if(rest <= 0)
			{
				stopTimer();

				// Since rest is at most 0, this pulls stop back to the exact crossing. For
				// example, with startTime 10, finalTime 0 and a start at time 0, a check at 10.3
				// gives rest -0.3 and stop 10, so the value reads exactly 0.
				stop += rest;
				
				val = finalTime;
				
				onTimeEnd.doAction();
			}
		}
		else if(startTime < finalTime && stop == 0)
		{
			float rest = val - finalTime;
			
			if(rest >= 0)
			{
				stopTimer();
				stop -= rest;
				
				val = finalTime;
				
				onTimeEnd.doAction();
			}
		}
		
		if(floatToFloor){
			if(startTime > finalTime){
				// Counting down rounds up, so 9.2 shows 10 and, with finalTime 0, a 0 appears only
				// at the end. Counting up rounds down.
				val = Mathf.Ceil(val);
			}
			else{
				val = Mathf.Floor(val);
			}
		}
		
		if(timeText != null){
			timeText.text = val.ToString((string.IsNullOrEmpty(formatString)) ? "0" : formatString);
		}
	}
	
	public void initTimer(){
		pauseDuration = 0;
		
		stop = 0;
		
		timerRun = false;
		pause = false;
		
		updateLable();
	}
	
	public void pauseTimer(){
		if(pause){
			return;
		}
		
		pause = true;
		
		pauseStart = Time.time;
		
		// Refreshes once so the label shows the value at the moment of pausing.
		updateLable();
	}
	
	public void resumeTimer(){
		
		if(!pause){
			return;
		}
		
		pause = false;
		
		pauseDuration += Time.time - pauseStart;
		
	}
	
	public void startTimer(){
		if(timerRun){
			return;
		}
		timerRun = true;
		
		start = Time.time;
		
	}
	
	public void stopTimer(){
		stop = Time.time;

		timerRun = false;
		
		// Adds any open pause to pauseDuration so the value held after stopping stays correct.
		resumeTimer();
	}
	
	// Update is called once per frame
	void Update () {
		if(!timerRun){
			return;
		}
		if(pause){
			return;
		}
		
		updateLable();
		
	}
}
