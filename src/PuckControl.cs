/*
 * Drives the puck. Start builds bounds from the anchors with a margin of twice
 * PuckPlayableAlloc.scale and shares that margin as GameControl.puckScale, which the AI paddle
 * uses when striking. FixedUpdate records a respawn point, raises a goal once when z passes ±42,
 * and caps the speed at 200. Collisions add paddle impulses, boost the z velocity after wall hits,
 * and spawn throttled hit effects. ResetPosition places the puck 15 units from the anchor and
 * refreshes addForce.
 */
using UnityEngine;
using System.Collections;

public class PuckControl : MonoBehaviour {
	public Rigidbody rd;
	public Vector3 prePos;												// ball 다시 생성 위치.
	public Vector3 force;												// ball 이 움직일 force.
	public float velocity;												// ball 속도.
	public bool isBallControl;											// ball 컨트롤 가능.
	/// <summary>
	/// Replaced in Start.
	/// </summary>
	[HideInNormalInspector]public float minWallDist = 3.4f;
	
	private Vector3 backPos;
	private CapsuleCollider capsulCol;
	private Vector3 zeroPosition;
	private float lastPtcTime = 0;
	private bool stayFlag;
    public Vector2 minPos;
    public Vector2 maxPos;

	/// <summary>
	/// Extra speed along the contact normal on paddle hits, set per mode by SetWeightSpeed.
	/// </summary>
	public float addForce = 0;

	// Use this for initialization
	void Start () {
		zeroPosition = GameObject.FindGameObjectWithTag("FieldAnchor").transform.position;
		Vector3 leftPos = GameObject.FindGameObjectWithTag("leftAnchor").transform.position;
		Vector3 rightPos = GameObject.FindGameObjectWithTag("rightAnchor").transform.position;
		PuckPlayableAlloc puckPA = gameObject.GetComponent<PuckPlayableAlloc>();
		minWallDist = puckPA.scale * 2f;
		GameControl.Instance.puckScale = minWallDist;

		minPos = new Vector2(leftPos.x + minWallDist, leftPos.z + minWallDist);
		maxPos = new Vector2(rightPos.x - minWallDist, rightPos.z - minWallDist);
		
		rd = gameObject.GetComponent<Rigidbody>();
		capsulCol = this.GetComponent<CapsuleCollider>();
		backPos = rd.position;
		prePos = rd.position;
		isBallControl = true;

		addForce = SetWeightSpeed();
	}
	
	void FixedUpdate () {
		velocity = rd.velocity.magnitude;
		// A resting puck skips the goal check and the speed cap.
		if(velocity == 0){
			return;
		}

		// Set to false after a goal, so GoalEvent fires only once until a reset.
		if(!isBallControl){
			return;
		}
		
		// Example: at (5,0,0) with the anchor x at 0, this gives (4,0,10).
		prePos = rd.position + new Vector3(rd.position.x > zeroPosition.x ? -1 : 1, 0f, 10f);
		// These are absolute world z limits, not offsets from the anchor.
		if(rd.position.z > 42f){
			isBallControl = false;
			DataClass.Instance.gameData.lastGoalSide = 0;
			GameControl.Instance.GoalEvent(0, gameObject);
		}
		if(rd.position.z < -42f){
			isBallControl = false;
			DataClass.Instance.gameData.lastGoalSide = 1;
			GameControl.Instance.GoalEvent(1, gameObject);
		}
		// Example: a speed of 250 is scaled down to 200 in the same direction.
		if(velocity > 200){
			rd.velocity = rd.velocity.normalized * 200;
		}
		backPos = rd.position;
	}

	void OnCollisionEnter(Collision col){
		PopHitPtc(col);
		stayFlag = false;
		DCUtility.soundPopAtOrigin("col01");
		if(col.gameObject.tag.Equals("Player")){
			// The angle is measured between +z and the contact normal. Narrow angle bands push the
			// puck back 20 units along z, away from the center line.
			float angle = Vector3.Angle(Vector3.forward, col.contacts[0].normal);
			if(rd.position.z > zeroPosition.z){
				if(angle > 71f && angle < 91f){
					rd.velocity -= Vector3.forward * 20;						// 경계면에 충돌 뒤로.
				}
			}else{
				if(angle > 89f && angle < 119f){
					rd.velocity += Vector3.forward * 20;						// 경계면에 충돌 뒤로.
				}
			}
			rd.velocity += col.contacts[0].normal * addForce;
		}else if(col.gameObject.tag.Equals("FieldItem")){
			DCUtility.soundPopAtOrigin("item");
		}
		else if (col.gameObject.tag.Equals("Wall")){
			float angle = Vector3.Angle(Vector3.forward, col.contacts[0].normal);			// 외벽과 충돌시.
            // For normals near perpendicular to z, the z velocity is multiplied by 1.2.
            if (angle > 75f && angle < 105f)
            {
				rd.velocity = new Vector3(rd.velocity.x, rd.velocity.y, rd.velocity.z * 1.2f);		// 속도를 증가 시킴.
            }
		}
	}
	
	/// <summary>
	/// After one second, restores control and puts the puck at the anchor at rest.
	/// </summary>
	IEnumerator ResetBall(){
		yield return new WaitForSeconds(1);
		isBallControl = true;
		rd.velocity = Vector3.zero;
		rd.position = zeroPosition;
		backPos = rd.position;
		prePos = rd.position;
	}
	
	void PopHitPtc(Collision col){
		// Throttled to one effect every 0.05 s.
		if(Time.time > lastPtcTime + 0.05f){
			Transform trans = PoolManagerUtility.Spawn("effect", PrefabProvider.Instance.GetPrefabObject("hitPtc"), col.contacts[0].point, Quaternion.identity);
			trans.LookAt(col.contacts[0].normal * 10000f);
			lastPtcTime = Time.time;
		}
	}

	public void ResetPosition(){
		GameData gd = DataClass.Instance.gameData;
		isBallControl = true;
		addForce = SetWeightSpeed();
		// rd is still null when this runs before Start, so the transform is moved directly
		// instead.
		if(rd == null){
			zeroPosition = GameObject.FindGameObjectWithTag("FieldAnchor").transform.position;
			transform.position = zeroPosition + Vector3.forward * (gd.lastGoalSide == 0 ? 15 : -15);
			backPos = transform.position;
			prePos = transform.position;
		}else{
			rd.velocity = Vector3.zero;
			// A lastGoalSide of 0 places the puck at +15 z; any other value places it at -15.
			rd.position = zeroPosition + Vector3.forward * (gd.lastGoalSide == 0 ? 15 : -15);		// 초기 ball 위치. 
			backPos = rd.position;
			prePos = rd.position;
		}
	}
	
	float SetWeightSpeed(){
		float result = 10f;
		GameData gd = DataClass.Instance.gameData;
		switch(gd.currentGameMode){
		case DCGameMode.Single:
			result = 10 + 10 * gd.currentDifficulty;
			break;
		case DCGameMode.Champion:
			result = 10 + 10 * gd.currentSeasonData.seasonNum; 
			break;
		case DCGameMode.Vs:
			result = 20;
			break;
		default:
			break;
		}
		// Example: difficulty 2 gives 30, while difficulty 4 gives 50, which is clamped to 40.
		return Mathf.Clamp(result, 10, 40);
	}
}
