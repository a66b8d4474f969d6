// Stand-in for Unity UI's Graphic (UnityEngine.UI): base of Text and Image, a colour on a RectTransform; not drawn.
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}
}
