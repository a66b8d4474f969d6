/*
 * Drives one AudioSource through the ready, fadein, play and fadeout states, on top of DCObject's
 * Startup and Quit. A fade runs as a DCAnimation count from 0 to 100, or back down, and its
 * audioFade callback scales the volume captured at initialisation. The end callback then sets the
 * final state. A non-looping clip returns the control to ready after the clip's length. With
 * endWithSoundOver, waitForSoundEnd removes the object once that time has passed.
 */
using UnityEngine;
using System.Collections;

public class DCAudioControl : DCObject {

	protected AudioSource aSrc;
	/// <summary>
	/// The AudioSource's own volume, read at initialisation. Fades and full playback scale toward
	/// this value, not toward 1.
	/// </summary>
	protected float volume;
	protected bool isStart;

	public float fadeTime;

	public bool endWithSoundOver;
	
	public enum Stat{
		ready,
		fadein,
		fadeout,
		play,
	}
	
	public Stat stat;
	
	/// <summary>
	/// init repeats this so a caller can prepare the control before Unity calls Start. isStart lets
	/// only whichever runs first do the work.
	/// </summary>
	void Start(){
		if(!isStart){
			stat = Stat.ready;
			isStart = true;
			aSrc = gameObject.GetComponent<AudioSource>();
			volume = aSrc.volume;
			
			aSrc.enabled = false;
		}
	}
	
	public void init(){
		if(!isStart){
			stat = Stat.ready;
			isStart = true;
			aSrc = gameObject.GetComponent<AudioSource>();
			volume = aSrc.volume;
			
			aSrc.enabled = false;
		}
	}

	/// <summary>
	/// init or Start must have run first, because aSrc is assigned there. Calls are ignored while
	/// playing or fading in, but a call during fadeout starts playback again.
	/// </summary>
	public override void Startup(){
		if(stat == Stat.play || stat == Stat.fadein){
			return;
		}
		
		audioStart();
		
		if(fadeTime > 0){
			stat = Stat.fadein;
			aSrc.volume = 0;
			// For example, a fadeTime of 0.5 at fps 60 gives 30 frames.
			int frameCount = Mathf.FloorToInt( fadeTime*SettingData.Instance.fps );
			// Stopping first lets a new fade cancel one already running on this object, such as a
			// fade-in replacing a fade-out.
			DCAnimation.Stop(gameObject);
			DCAnimation.AddCountAnim(gameObject,0,100,frameCount,fadeTime,audioFade,audioFadeInEnd,true);
		}
		else{
			stat = Stat.play;
			aSrc.volume = volume;
		}
		
		if(!aSrc.loop){
			StartCoroutine(waitForSoundStop());
		}

		if(endWithSoundOver){
			StartCoroutine(waitForSoundEnd());
		}

		base.Startup();
	}
	
	public override void Quit(){
		if(stat == Stat.ready || stat == Stat.fadeout){
			return;
		}
		
		if(fadeTime > 0){
			stat = Stat.fadeout;
			int frameCount = Mathf.FloorToInt( fadeTime*SettingData.Instance.fps );
			DCAnimation.Stop(gameObject);
			DCAnimation.AddCountAnim(gameObject,100,0,frameCount,fadeTime,audioFade,audioEnd,true);
		}
		else{
			stat = Stat.ready;
			audioEnd();
		}
		
		base.Quit();
	}
	
	/// <summary>
	/// n runs from 0 to 100. For example, n 50 with a captured volume of 0.8 sets 0.4.
	/// </summary>
	public void audioFade(long n){
		aSrc.volume = volume * (n / (float)100);
	}
	
	public void audioStart(){
		aSrc.enabled = true;
		aSrc.Play();
	}
	
	public void audioFadeInEnd(){
		stat = Stat.play;
		aSrc.volume = volume;
	}
	
	public void audioEnd(){
		aSrc.volume = 0;
		aSrc.Stop();
		aSrc.enabled = false;
		
		stat = Stat.ready;

		if(endWithSoundOver){
			// With endWithSoundOver, the object is released once the sound has ended.
			releaseObject();
		}
	}

	/// <summary>
	/// Destroys the object; a pooled control returns it to its pool instead.
	/// </summary>
	protected virtual void releaseObject(){
		Destroy(gameObject);
	}
	
	IEnumerator waitForSoundStop(){
		yield return new WaitForSeconds(aSrc.clip.length);
		stat = Stat.ready;
	}
	
	public virtual IEnumerator waitForSoundEnd(){
		yield return new WaitForSeconds(aSrc.clip.length);
		Destroy(gameObject);
	}

}
