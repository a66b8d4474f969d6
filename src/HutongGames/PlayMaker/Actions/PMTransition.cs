/*
 * Starts the named transition object and waits transtionTime seconds, then clears the screen. By
 * default every active provider object except those in quitExceptObj is quit, or disabled when
 * forcedDisable is set. With dontClear, only the transition object itself is quit.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {
  [ActionCategory("GameObject")]
	public class PMTransition : FsmStateAction
	{
		
		public string transitionObj;

		public float transtionTime;

		public string[] quitExceptObj;

		public bool dontClear;

		public bool forcedDisable;
		
		public bool realTime;

		private float startTime;
		
		private float timer;
		
		public override void Reset()
		{
      transitionObj = "transition";
			transtionTime = 0.15f;
      quitExceptObj = new string[0];
		}
		
		public override void OnEnter()
		{
      GameObjectProvider.Instance.StartupObject(transitionObj, null);
			
			startTime = FsmTime.RealtimeSinceStartup;
			
			timer = 0f;
		}
		
		public override void OnUpdate()
		{
			// realTime reads the unscaled clock from OnEnter; otherwise scaled deltaTime
			// accumulates, so a timeScale of 0 stalls the transition.
			if (realTime)
			{
				timer = FsmTime.RealtimeSinceStartup - startTime;
			}
			else
			{
				timer += Time.deltaTime;
			}
			
      if(timer >= transtionTime)
      {
        if(!dontClear)
        {
          if(!forcedDisable)
            GameObjectProvider.Instance.QuitAllActivedObject(quitExceptObj);
          else
            GameObjectProvider.Instance.DisableAllActivedObject(quitExceptObj);
        }
        else
          GameObjectProvider.Instance.QuitObject(transitionObj);

				  Finish();
      }
		}
	}
}
