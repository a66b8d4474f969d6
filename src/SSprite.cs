/*
 * Keeps a sprite asset path and loads it from Resources after removing the Assets/Resources/
 * prefix and the .png extension; for example, Assets/Resources/ui/icon.png becomes ui/icon. An
 * empty path yields a null Path.
 */
using UnityEngine;

[System.Serializable]
public class SSprite {

	public string spriteAssetPath;

	public SSprite(string assetPath)
	{
		spriteAssetPath = assetPath;
	}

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
