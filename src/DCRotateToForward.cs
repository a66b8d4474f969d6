/*
 * Each frame, turns rotAnchor to face along the object's motion over the last frameCount frames,
 * using a ring buffer of past positions.
 */
using UnityEngine;

public class DCRotateToForward : MonoBehaviour {

	public Transform rotAnchor;
	public Vector3 upward;

	Transform myTransform;


	/// <summary>
	/// Sized in Awake, so frameCount must not change after that.
	/// </summary>
	Vector3[] oldPos;
	int readPoint;
	public int frameCount = 5;

	public void Awake(){
		myTransform = transform;
		oldPos = new Vector3[frameCount];

		for(int i=0;i<frameCount;i++){
			oldPos[i] = transform.position;
		}
	}

	void OnEnable(){
		readPoint = 0;

		for(int i=0;i<frameCount;i++){
			oldPos[i] = transform.position;
		}
	}

	Vector3 GetOldPos(int count){
		if(count < 0){
			count = 0;
		}

		return oldPos[count % frameCount];
	}

	void SetOldPos(int count,Vector3 pos){
		if(count < 0){
			count = 0;
		}
		oldPos[count % frameCount] = pos;
	}
	
	// Update is called once per frame
	void Update () {

		if(myTransform == null){
			return;
		}

			// The slot read here was written frameCount−1 frames earlier. With frameCount 5 and
			// readPoint 7, slot 3 holds the position from readPoint 3. Negative indices clamp to
			// slot 0.
			rotAnchor.LookAt(myTransform.position*2 - GetOldPos(readPoint - frameCount + 1),upward);
			SetOldPos(readPoint,myTransform.position);

		readPoint++;
	
	}
}
