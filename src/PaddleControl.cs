/*
 * Moves an air-hockey paddle, either by touch or by a simple AI. Player1 is always touch-driven,
 * and player2 is touch-driven only in Vs mode; otherwise player2 is the AI. OnEnable subscribes
 * the touch callbacks, which store a clamped target in touchPos. Update computes wall bounds on
 * the first controlled frame and then either runs the AI (Move, GotoPuck, PushSkill) or steers
 * toward touchPos. When a puck hits the AI paddle, it is knocked back and control is suspended
 * through the CoolTime coroutine. ResetPosition re-places the paddle, syncs PaddleIdentifier
 * bodies, reloads level values and clears effect timers.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 패들 컨트롤.
/// </summary>
public class PaddleControl : MonoBehaviour {
	/// <summary>
	/// -1 means this paddle owns no finger. The opposing paddle reads this value, so one finger
	/// never drives both paddles.
	/// </summary>
	[HideInNormalInspector]public int fingerID = -1;
	
	private Rigidbody rd;
	private SphereCollider sphereCol;
	private Vector3 touchPos;											// 터치 위치.
	private Vector3 zeroPosition;
	/// <summary>
	/// Replaced by PaddlePlayableAlloc.scale on the first controlled Update.
	/// </summary>
	private float minWallDist = 5.5f;
	/// <summary>
	/// Set again on every enable, so the bounds are recomputed on the first Update where isControl
	/// is true.
	/// </summary>
	private bool isBoundSetting;
	
	public bool isControl;												// 컨트롤 가능 여부.
	public DCPlayerType player;											// 플레이어 타입.
	public float speed;													// 이동 속도.
	public float aiSpeed;												// ai 이동 속도.
	public float coolTime;												// 쿨타임.
	public float effectSpeed;											// 효과 속도.
	public bool isCol;													// ball 과 충돌한 체크.
	/// <summary>
	/// x holds the world x range and y holds the world z range. For player1 the z range runs from
	/// the left anchor plus the margin up to 0; for player2 it runs from 0 up to the right anchor
	/// minus the margin.
	/// </summary>
	public Vector2 minPos;												// 본인 이동 가능 최소 위치.
	public Vector2 maxPos;												// 본인 이동 가능 최대 위치.
	public PaddleControl oppPaddle;										// 상대 패들.
	public Rigidbody[] subRigidBody;									// 서브 리지더비. 터치 처리.

	void OnEnable(){
		rd = gameObject.GetComponent<Rigidbody>();
		sphereCol = gameObject.GetComponent<SphereCollider>();
		zeroPosition = GameObject.FindGameObjectWithTag("FieldAnchor").transform.position;

		TouchIDHandler.Instance.OnTouchBegin.OnAction += OnTounchBegin;
		TouchIDHandler.Instance.OnTouchMove.OnAction += OnTounchMove;
		TouchIDHandler.Instance.OnTouchEnd.OnAction += OnTounchEnd;
		fingerID = -1;

		// Starting at the current position keeps the touch branch still until a finger lands.
		touchPos = rd.position;
		isBoundSetting = true;
		// Forced to 40 on every enable, overriding any inspector value.
		speed = 40f;
	}

	void Update () {
		if(!isControl){
			return;
		}
		// 초기에 한번 외벽 처리.
		if(isBoundSetting){
			isBoundSetting = false;
			Vector3 leftPos = GameObject.FindGameObjectWithTag("leftAnchor").transform.position;
			Vector3 rightPos = GameObject.FindGameObjectWithTag("rightAnchor").transform.position;
			PaddlePlayableAlloc paddlePA = gameObject.GetComponent<PaddlePlayableAlloc>();
			minWallDist = paddlePA.scale;
			// Example: with leftPos.x = -20 and scale 5.5, minPos.x is -14.5.
			minPos = new Vector2(leftPos.x + minWallDist, player == DCPlayerType.player1 ? leftPos.z + minWallDist : 0f);
			maxPos = new Vector2(rightPos.x - minWallDist, player == DCPlayerType.player1 ? 0f : (rightPos.z - minWallDist));
		}
		if(DataClass.Instance.gameData.currentGameMode != DCGameMode.Vs && player == DCPlayerType.player2){		// 싱글 플레이.
			Move();
			// Move only sets a velocity, so the position is clamped back into bounds here.
			rd.MovePosition(new Vector3(Mathf.Clamp(rd.position.x, minPos.x, maxPos.x), rd.position.y, Mathf.Clamp(rd.position.z, minPos.y, maxPos.y)));
		}else{																		// 멀티 플레이.
			// Speed grows with distance. A target 4 units away at speed 40 gives 160 units per
			// second; within 1 unit the paddle snaps to the target and stops.
			float dist = Vector3.Distance(rd.position, touchPos);
			if(dist < 1){
				rd.velocity = Vector3.zero;
				rd.MovePosition(touchPos);
			}else{
				float distSpeed = dist * speed;
				rd.velocity = (touchPos - rd.position).normalized * distSpeed;
			}
		}

	}
	
	void OnCollisionEnter(Collision collision) {
		DCUtility.soundPopAtOrigin("col02");
		// Only the AI paddle gets knockback, and only from the puck.
		if(DataClass.Instance.gameData.currentGameMode != DCGameMode.Vs && player == DCPlayerType.player2 && collision.collider.tag.Equals("Puck")){
			SkillDelay(collision.contacts[0].normal, collision.relativeVelocity.magnitude);
		}
	}

	/// <summary>
	/// 이동.
	/// </summary>
	void Move(){
		if(GameControl.Instance.puckList == null || GameControl.Instance.puckList.Count == 0){
			return;
		}
		Vector3 puckPos = GameControl.Instance.puckList[0].transform.position;
        // Of several pucks, the one with the largest z is chased.
        for (int i = 1; i < GameControl.Instance.puckList.Count; i++)
        {
			if(GameControl.Instance.puckList[i].transform.position.z > puckPos.z){		// ball 포지션.
				puckPos = GameControl.Instance.puckList[i].transform.position;
			}
		}

		GotoPuck(puckPos);
	}

	void GotoPuck(Vector3 pos){
		// Example: a puck 10 units right of the anchor gives x = 3. The target is then 3 units
		// back toward the center in x and 9 units further along +z.
		float x = (pos.x - zeroPosition.x) * 0.3f;
		Vector3 targetPos = pos + new Vector3(-x, 0f, 9f);
		// There are three cases. If the puck is on this half within 10 units of the target, the
		// paddle strikes. If it is on this half but farther, the paddle approaches. Otherwise the
		// paddle defends at the z chosen by SetDefense.
		if ((Vector3.Distance(targetPos, rd.position) <= 10f) && (pos.z > zeroPosition.z)){
			this.PushSkill(pos);
		}else if (pos.z > zeroPosition.z){
			Vector3 direction = (targetPos - rd.position).normalized;
            if (targetPos.z >= rd.position.z)
            {
				// When the target lies at higher z, +z is added, so the paddle moves faster than
				// unit direction.
				direction += Vector3.forward;
            }
			rd.velocity = direction * aiSpeed * effectSpeed;
		}else{
			Vector3 defensePos = targetPos;
			defensePos.z = SetDefense();
            Vector3 direction = (defensePos - rd.position).normalized;
            if (Vector3.Distance(defensePos, rd.position) > 1f)
            {
			    rd.velocity = direction * aiSpeed * effectSpeed;
            }else{
			    rd.velocity = Vector3.zero;
            }
		}
	}
	
	void PushSkill(Vector3 pos){
		// Aims at a point half of puckScale past the puck center along +z. The speed is at least
		// 50 times effectSpeed, and aiSpeed 30 gives 60.
		Vector3 direction = ((pos + new Vector3(0, 0, GameControl.Instance.puckScale / 2f)) - rd.position).normalized;
		rd.velocity = direction * ((aiSpeed > 25f ? aiSpeed : 25f) * 2f) * this.effectSpeed;
	}

	/// <summary>
	/// 터치 시작.
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="pos">Position.</param>
	void OnTounchBegin(int id, Vector3 pos){
		// A finger already owned by the opponent is ignored.
		if(oppPaddle.fingerID == id){
			return;
		}
		// The half is chosen by z relative to the anchor. A touch exactly on the anchor z claims
		// nothing, and y is set to the paddle height so only the plane position matters.
		if(pos.z > zeroPosition.z && player == DCPlayerType.player2){
			fingerID = id;
			pos.y = rd.position.y;
			touchPos = pos;
			touchPos = new Vector3(Mathf.Clamp(touchPos.x, minPos.x, maxPos.x), touchPos.y, Mathf.Clamp(touchPos.z, minPos.y, maxPos.y));
		}else if(pos.z < zeroPosition.z && player == DCPlayerType.player1){
			fingerID = id;
			pos.y = rd.position.y;
			touchPos = pos;
			touchPos = new Vector3(Mathf.Clamp(touchPos.x, minPos.x, maxPos.x), touchPos.y, Mathf.Clamp(touchPos.z, minPos.y, maxPos.y));
		}
	}

	/// <summary>
	/// 터치 중.
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="pos">Position.</param>
	void OnTounchMove(int id, Vector3 pos){
		// A move with no owned finger is treated as a begin, so a drag that crosses into this half
		// is adopted.
		if(fingerID == -1){
			OnTounchBegin(id, pos);
			return;
		}
		if(fingerID == id){
			pos.y = rd.position.y;
			touchPos = pos;
			touchPos = new Vector3(Mathf.Clamp(touchPos.x, minPos.x, maxPos.x), touchPos.y, Mathf.Clamp(touchPos.z, minPos.y, maxPos.y));
		}
	}

	/// <summary>
	/// 터치 끝.
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="pos">Position.</param>
	void OnTounchEnd(int id, Vector3 pos){
		if(fingerID == id){
			// touchPos is kept, so the paddle goes on to the last touched point.
			fingerID = -1;
		}
	}

	/// <summary>
	/// 스킬 딜레이.
	/// </summary>
	/// <param name="vec">Vec.</param>
	/// <param name="magnitude">Magnitude.</param>
	void SkillDelay(Vector3 vec, float magnitude){
		isControl = false;
		// Example: a relative speed of 90 gives 30 and 15 gives 10; the result is clamped to the
		// 10–50 range.
		magnitude = Mathf.Clamp(magnitude / 3f, 10, 50);
		rd.velocity = vec * magnitude * effectSpeed;
		// Restarting means a new hit resets the cooldown instead of running two timers.
		StopCoroutine("CoolTime");
		StartCoroutine("CoolTime", vec);
	}

	/// <summary>
	/// The knockback lasts 0.1 s, the paddle then stops, and after coolTime seconds control
	/// returns.
	/// </summary>
	IEnumerator CoolTime(Vector3 vec){
		yield return new WaitForSeconds(0.1f);
		rd.velocity = Vector3.zero;
		yield return new WaitForSeconds(coolTime);
		isControl = true;
	}

	/// <summary>
	/// 컨트롤 정지.
	/// </summary>
	public void StopControl(){
		// Cancels a pending CoolTime so it cannot re-enable control.
		StopAllCoroutines();
		isControl = false;
		if(!rd.isKinematic){
			rd.velocity = Vector3.zero;
		}
	}

	/// <summary>
	/// 컨트롤 시작.
	/// </summary>
	public void StartControl(){
		isControl = true;
	}

	/// <summary>
	/// 위치 초기화.
	/// </summary>
	public void ResetPosition(){
		if(!rd.isKinematic){
			rd.velocity = Vector3.zero;
		}
		fingerID = -1;
		// Local z is 32, mirrored per player.
		float posZ = 32f;
		if(player == DCPlayerType.player1){
			rd.transform.localPosition = new Vector3(0, 0, -posZ);
		}else{
			rd.transform.localPosition = new Vector3(0, 0, posZ);
		}
		touchPos = rd.transform.position;

        // Bodies whose playerNum matches this paddle (0 for player1, 1 for player2) are moved to
        // the new position.
        PaddleIdentifier[] paddleIdentifiers = FindObjectsOfType<PaddleIdentifier>();
		int playerNum = player == DCPlayerType.player1 ? 0 : 1;
		for (int i = 0; i < paddleIdentifiers.Length; i++) {
			if(playerNum == paddleIdentifiers[i].playerNum){
				paddleIdentifiers[i].rigidbody.position = rd.transform.position;
			}
		}

		SettingLevel();
		InitEffect();
	}
	
	/// <summary>
	/// 레벨 셋팅.
	/// </summary>
	void SettingLevel(){
		GameData gd = DataClass.Instance.gameData;
		AppData ad = DataClass.Instance.appData;
		// Modes other than Single and Champion keep their previous aiSpeed and coolTime.
		effectSpeed = 1f;
		switch(gd.currentGameMode){
		case DCGameMode.Single:
			aiSpeed = ad.singleLevelCurve.GetSpeed(gd.currentDifficulty);
			coolTime = ad.singleLevelCurve.GetCoolTime(gd.currentDifficulty);
			break;
		case DCGameMode.Champion:
			aiSpeed = ad.championLevelCurve[gd.currentSeasonData.seasonNum].GetSpeed(gd.currentRoundNum);
			coolTime = ad.championLevelCurve[gd.currentSeasonData.seasonNum].GetCoolTime(gd.currentRoundNum);
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// 수비 설정.
	/// </summary>
	float SetDefense(){
		// Lowers the defensive z from maxPos.y. Single difficulty 1 takes off 9 and Champion
		// season 2 takes off 6; values above maxPos.y are clamped back.
		float result = maxPos.y;
		GameData gd = DataClass.Instance.gameData;
		switch(gd.currentGameMode){
		case DCGameMode.Single:
			result -= 3 * (4 - gd.currentDifficulty);
			break;
		case DCGameMode.Champion:
			result -= 2 * (5 - gd.currentSeasonData.seasonNum);
			break;
		default:
			break;
		}
		return Mathf.Clamp(result, 0, maxPos.y);
	}

	void InitEffect(){
		int playerNum = player == DCPlayerType.player1 ? 0 : 1;
		GameData gd = DataClass.Instance.gameData;
		// Clears three effect timers for this player and notifies listeners with its index.
		gd.paddleEnlargerEndTime[playerNum] = 0;
		gd.freezeEffectEndTime[playerNum] = 0;
		gd.slowEffectEndTime[playerNum] = 0;
		gd.OnEffectChange.doAction(playerNum);
	}
}
