// Stand-in for Unity's immediate-mode GUI (UnityEngine): nothing is drawn; Button returns true once for a label the
// host clicked with UnityHost.ClickGUI.
namespace UnityEngine
{
	public static class GUI
	{
		public static bool Button(Rect position, string text) { return UnityHost.guiClicks.Remove(text); }
		public static void Label(Rect position, string text) { }
	}
}
