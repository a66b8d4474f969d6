// Stand-in for Unity UI's Text (UnityEngine.UI): the label's settings as plain state.
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		public string text { get; set; } = string.Empty;
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public bool resizeTextForBestFit { get; set; }
		public int resizeTextMaxSize { get; set; } = 40;
		public float lineSpacing { get; set; } = 1f;
	}
}
