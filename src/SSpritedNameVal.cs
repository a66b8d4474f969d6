/*
 * Works like SSpritedName with an added ObscuredInt value; GetSSpritedName copies only the path
 * and name into a new SSpritedName, so the value is not carried over.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class SSpritedNameVal {

	public string spriteAssetPath;
	public string spriteName;
	public ObscuredInt val;

	public string Path{
		get{
			if(string.IsNullOrEmpty(spriteAssetPath)) { return null;}
			return spriteAssetPath.Replace("Assets/Resources/", string.Empty).Replace(".png", string.Empty);
		}
	}
	
	public Sprite GetSprite(){
		return Resources.Load(Path, typeof(Sprite)) as Sprite;
	}

	public SSpritedName GetSSpritedName(){
		return new SSpritedName () {
			spriteAssetPath = spriteAssetPath,
			spriteName = spriteName
		};
	}
}
