/*
 * Replays the "hit" animation from its start whenever a puck collides with this wall.
 */
using UnityEngine;

public class WallBehaviour : MonoBehaviour {
	private Animator anim;
	
	void Start () {
		if(anim == null) anim = GetComponent<Animator>();
	}
	
	void OnCollisionEnter(Collision col) {
		if(col.gameObject.tag == "Puck" && anim != null){
			anim.Play("hit", 0, 0);
		}
	}
	
	void PopHitPtc(Collision col){
		Transform trans = PoolManagerUtility.Spawn("effect", PrefabProvider.Instance.GetPrefabObject("hitPtc"), col.contacts[0].point, Quaternion.identity);
		// Faces the effect opposite to the contact normal.
		trans.LookAt(-col.contacts[0].normal * 10000f);
	}
	
}
