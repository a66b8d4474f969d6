/*
 * Scrolls the main texture offset of render's material at speed units per second.
 */
using UnityEngine;

public class DCTextureTilingAnim : MonoBehaviour {

	public Renderer render;
	public Vector2 speed;
	
	Vector2 currentOffset;
	
	void OnEnable(){
		currentOffset = Vector2.zero;
	}
	
	// Update is called once per frame
	void Update () {
		currentOffset += speed * Time.smoothDeltaTime;
		// The remainder keeps each component between -1 and 1, so the offset stays bounded.
		currentOffset = new Vector2(currentOffset.x % 1.0f,currentOffset.y % 1.0f);
		
		render.material.SetTextureOffset("_MainTex",currentOffset);
	}
}
