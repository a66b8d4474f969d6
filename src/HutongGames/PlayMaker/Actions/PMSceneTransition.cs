/*
 * Turns on the SceneTransition overlay and loads sceneName, then waits for GameControl's
 * OnLevelLoadEnd before timing transtionTime. After that it turns the overlay off, sends
 * finishEvent and finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {
  [ActionCategory("GameObject")]
	public class PMSceneTransition : FsmStateAction
	{
		
		public string sceneName;

		public float transtionTime;

		public FsmEvent finishEvent;
		
		public bool realTime;

		private float startTime;
		
		private float timer;

		private bool loadEnd;
		
		public override void Reset()
		{
			transtionTime = 0.15f;
		}
		
		public override void OnEnter()
		{
      loadEnd = false;

      GameControl.Instance.OnLevelLoadEnd.OnAction += LoadIsEnd;

      SceneTransition.Instance.TurnOn();

      Application.LoadLevel(sceneName);

			startTime = FsmTime.RealtimeSinceStartup;
			
			timer = 0f;
		}

    private void LoadIsEnd()
    {
      // Unsubscribes itself, so each load completion is handled only once.
      GameControl.Instance.OnLevelLoadEnd.OnAction -= LoadIsEnd;
      loadEnd = true;
    }
		
		public override void OnUpdate()
		{
      if(!loadEnd) return;

			// In realTime mode the elapsed time counts from OnEnter, so load time is included;
			// otherwise deltaTime accumulates only after the load has ended.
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
          SceneTransition.Instance.TurnOff();
				  Fsm.Event(finishEvent);
				  Finish();
      }
		}
	}
}
