using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The match of the game scene: goals, the match clock and the field item effects. The storyboard
/// FSM sits on the same object.
/// </summary>
public class GameControl : MonoBehaviour {
	public static GameControl Instance;

	public PlayMakerFSM fsm;											// storyboard.
	public List<GameObject> puckList = new List<GameObject>();			// 플레이 중인 puck.
	public float puckScale;												// PuckControl 이 설정.
	public DCAction OnLevelLoadEnd;

	public float freezeTime = 3f;										// 상대 패들 정지 시간.
	public float slowTime = 5f;											// 상대 패들 감속 시간.
	public float enlargerTime = 10f;									// 본인 패들 확대 시간.
	public float goalResetDelay = 1f;									// 골 후 다음 랠리까지.

	public const string TimeOverEvent = "TIMEOVER";

	private List<GameObject> scenePucks = new List<GameObject>();		// 씬에 놓인 puck.
	private bool isMatch;
	private bool isTimeOver;

	void Awake(){
		// A GameControl of the next scene takes over the load-end listeners of the previous one.
		if((object)Instance != null && (object)Instance != this){
			OnLevelLoadEnd = Instance.OnLevelLoadEnd;
		}
		Instance = this;
		if(fsm == null){
			fsm = GetComponent<PlayMakerFSM>();
		}
		CollectPucks();
	}

	void OnLevelWasLoaded(int level){
		OnLevelLoadEnd.doAction();
	}

	/// <summary>
	/// Adds the active objects tagged "Puck" that the list does not hold yet.
	/// </summary>
	void CollectPucks(){
		GameObject[] pucks = GameObject.FindGameObjectsWithTag("Puck");
		for(int i = 0; i < pucks.Length; i++){
			if(!scenePucks.Contains(pucks[i])){
				scenePucks.Add(pucks[i]);
			}
			if(!puckList.Contains(pucks[i])){
				puckList.Add(pucks[i]);
			}
		}
	}

	void Update(){
		puckList.RemoveAll(p => p == null);
		if(DataClass.Instance == null){
			return;
		}
		GameData gd = DataClass.Instance.gameData;
		UpdateEffects(gd);

		if(!gd.isInGame){
			isMatch = false;
			return;
		}
		// InitGameData turned isInGame on, or refilled the clock after a time over.
		if(!isMatch || (isTimeOver && gd.LeftGameTime > 0)){
			StartMatch();
		}
		if(isTimeOver){
			return;
		}
		gd.LeftGameTime = System.Math.Max(gd.LeftGameTime - Time.deltaTime, 0f);
		if(gd.LeftGameTime <= 0){
			isTimeOver = true;
			StopAllCoroutines();
			PaddleControl[] paddles = FindObjectsOfType<PaddleControl>();
			for(int i = 0; i < paddles.Length; i++){
				paddles[i].StopControl();
			}
			SendStoryboard(TimeOverEvent);
		}
	}

	/// <summary>
	/// A new match: the extra pucks go, the scene pucks and paddles are reset and the paddles start.
	/// </summary>
	void StartMatch(){
		isMatch = true;
		isTimeOver = false;
		StopAllCoroutines();
		for(int i = 0; i < puckList.Count; i++){
			if(!scenePucks.Contains(puckList[i])){
				Destroy(puckList[i]);
			}
		}
		scenePucks.RemoveAll(p => p == null);
		puckList.Clear();
		for(int i = 0; i < scenePucks.Count; i++){
			scenePucks[i].SetActive(true);
			puckList.Add(scenePucks[i]);
		}
		CollectPucks();
		for(int i = 0; i < puckList.Count; i++){
			ResetPuck(puckList[i]);
		}
		PaddleControl[] paddles = FindObjectsOfType<PaddleControl>();
		for(int i = 0; i < paddles.Length; i++){
			paddles[i].ResetPosition();
			paddles[i].StartControl();
		}
	}

	/// <summary>
	/// Called by PuckControl when a puck passes z ±42. Side 0 is a goal for player 1.
	/// </summary>
	public void GoalEvent(int side, GameObject puck){
		if(isTimeOver){
			return;
		}
		GameData gd = DataClass.Instance.gameData;
		if(side == 0){
			gd.P1Score++;
			gd.OnGoalEvent.doAction(0);
			SendStoryboard("GOAL_P1");
		}else{
			gd.P2Score++;
			gd.OnGoalEvent.doAction(1);
			SendStoryboard("GOAL_P2");
		}

		// An extra puck leaves play; the last one comes back for the next rally.
		if(puckList.Count > 1 && puckList.Contains(puck)){
			puckList.Remove(puck);
			if(scenePucks.Contains(puck)){
				puck.SetActive(false);
			}else{
				Destroy(puck);
			}
			return;
		}
		StartCoroutine(ResetRally(puck));
	}

	IEnumerator ResetRally(GameObject puck){
		yield return new WaitForSeconds(goalResetDelay);
		if(puck != null){
			ResetPuck(puck);
		}
		PaddleControl[] paddles = FindObjectsOfType<PaddleControl>();
		for(int i = 0; i < paddles.Length; i++){
			paddles[i].ResetPosition();
		}
	}

	void ResetPuck(GameObject puck){
		puck.GetComponent<PuckControl>().ResetPosition();
	}

	/// <summary>
	/// A broken field block. paddleId is the player whose paddle last hit the puck.
	/// </summary>
	public void FieldItemActive(FieldItemEffectType effectType, int paddleId, Vector3 pos, Vector3 relVelocity){
		GameData gd = DataClass.Instance.gameData;
		int player = paddleId == 1 ? 1 : 0;
		int opponent = 1 - player;
		switch(effectType){
		case FieldItemEffectType.Freeze:
			gd.freezeEffectEndTime[opponent] = Time.time + freezeTime;
			gd.OnEffectChange.doAction(opponent);
			break;
		case FieldItemEffectType.Slow:
			gd.slowEffectEndTime[opponent] = Time.time + slowTime;
			gd.OnEffectChange.doAction(opponent);
			break;
		case FieldItemEffectType.Enlarger:
			gd.paddleEnlargerEndTime[player] = Time.time + enlargerTime;
			gd.OnEffectChange.doAction(player);
			break;
		case FieldItemEffectType.AddPuck:
			AddPuck(pos, relVelocity);
			break;
		case FieldItemEffectType.Keeper:
			GameObject barrier = GameObjectProvider.Instance.GetObject("barrier" + player);
			if(barrier != null){
				GameObjectProvider.Instance.StartupObject(barrier);
				FieldItemBehaviour fib = barrier.GetComponent<FieldItemBehaviour>();
				// An already running barrier gets its full hit points back.
				if(fib != null && fib.fullHp > 0){
					fib.SetHp(fib.fullHp);
				}
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// One more puck, a copy of one in play, at pos moving with the hit's velocity.
	/// </summary>
	void AddPuck(Vector3 pos, Vector3 velocity){
		GameObject source = null;
		for(int i = 0; i < puckList.Count; i++){
			if(puckList[i].activeSelf){
				source = puckList[i];
				break;
			}
		}
		if(source == null){
			return;
		}
		pos.y = source.transform.position.y;
		GameObject clone = Instantiate(source, pos, Quaternion.identity) as GameObject;
		Rigidbody rb = clone.GetComponent<Rigidbody>();
		velocity.y = 0;
		rb.position = pos;
		rb.velocity = velocity;
		puckList.Add(clone);
	}

	/// <summary>
	/// Ends the timed effects whose end time has passed.
	/// </summary>
	void UpdateEffects(GameData gd){
		for(int p = 0; p < 2; p++){
			bool changed = EndEffect(gd.freezeEffectEndTime, p);
			changed |= EndEffect(gd.slowEffectEndTime, p);
			changed |= EndEffect(gd.paddleEnlargerEndTime, p);
			if(changed){
				gd.OnEffectChange.doAction(p);
			}
		}
	}

	bool EndEffect(float[] endTime, int p){
		if(endTime[p] <= 0 || Time.time < endTime[p]){
			return false;
		}
		endTime[p] = 0;
		return true;
	}

	void SendStoryboard(string eventName){
		fsm.SendEvent(eventName);
	}
}
