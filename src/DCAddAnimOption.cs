/*
 * Each time the component is enabled, sets the named legacy clip's start time (fixed, or random
 * within its length) and its speed, then plays it; an empty name skips all of this.
 */
using UnityEngine;

	[AddComponentMenu("ValtaLix/anim/animOption")]
	public class DCAddAnimOption : MonoBehaviour
	{
		
		public string startAnim;
		public float startTime;
		public bool isRandomStart;
		public float speed = 1.0f;
		
		public void OnEnable()
		{
			if(string.IsNullOrEmpty (startAnim))
			{
				return;
			}
			
			animation[startAnim].time = isRandomStart ? Random.Range(0, animation[startAnim].length) : startTime;
			animation[startAnim].speed = speed;
			animation.Play(startAnim);
		}

	}
