// Stand-in for Unity's TextMesh, Font and TextAnchor (UnityEngine): 3D text as a string; fonts as named objects.
namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public sealed class Font : Object { }

	public sealed class TextMesh : Component
	{
		public string text { get; set; } = string.Empty;
	}
}
