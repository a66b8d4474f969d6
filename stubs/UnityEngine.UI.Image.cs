// Stand-in for Unity UI's Image (UnityEngine.UI): sprite and layout flags as plain state; SetNativeSize sizes the
// RectTransform to the sprite.
namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
		public bool preserveAspect { get; set; }

		public void SetNativeSize()
		{
			RectTransform rt = transform as RectTransform;
			if (sprite != null && rt != null) rt.size = new Vector2(sprite.rect.width, sprite.rect.height);
		}
	}
}
