// Stand-in for Unity UI's Button (UnityEngine.UI): whether it can be pressed, as plain state.
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Button : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
	}
}
