/*
 * Does the same path conversion and Resources loading as SSprite, with a spriteName string carried
 * alongside.
 */
using UnityEngine;

[System.Serializable]
public class SSpritedName {

	public string spriteAssetPath;
	public string spriteName;

	public string Path{
		get{
			if(string.IsNullOrEmpty(spriteAssetPath)) { return null;}
			return spriteAssetPath.Replace("Assets/Resources/", string.Empty).Replace(".png", string.Empty);
		}
	}
	
	public Sprite GetSprite(){
		return Resources.Load(Path, typeof(Sprite)) as Sprite;
	}
}
