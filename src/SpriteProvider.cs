/*
 * Keeps a single Instance; any later copy destroys its own GameObject in Awake. The first instance
 * indexes its inspector sprites by name, so when names repeat, the later sprite in the array wins.
 * Lookups of unknown names return null.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteProvider : MonoBehaviour {

	public static SpriteProvider Instance;
	public Sprite[] preparedSprite;
	private Dictionary<string, Sprite> spriteStock = new Dictionary<string, Sprite>();

	void Awake(){
		if (Instance != null) {
			Destroy (gameObject);
		}
		else {
			Instance = this;
			PreparedSpriteToStock();
		}
	}

	void PreparedSpriteToStock(){
		foreach (Sprite spr in preparedSprite) {
			InsertSprite(spr);
		}
	}

	void InsertSprite(Sprite spr){
		if (spriteStock == null) {
			spriteStock = new Dictionary<string, Sprite>();
		}
		
		spriteStock [spr.name] = spr;
	}

	public Sprite GetSprite(string spriteName){
		if (spriteStock.ContainsKey (spriteName)) {
			return spriteStock [spriteName];
		}
		else {
			return null;
		}
	}

	/// <summary>
	/// Looks up only the text after the last slash, so ui/icons/coin finds the sprite named coin.
	/// </summary>
	public Sprite GetSpriteIgnorePath(string spriteName){
		string rSpriteName = null;
		int pIndex = spriteName.LastIndexOf("/");
		if (pIndex < 0) {
			rSpriteName = spriteName;
		}
		else {
			rSpriteName = spriteName.Substring(pIndex+1);
		}

		if (spriteStock.ContainsKey (rSpriteName)) {
			return spriteStock [rSpriteName];
		}
		else {
			return null;
		}
	}
}
