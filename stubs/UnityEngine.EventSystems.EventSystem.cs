// Stand-in for Unity's EventSystem, PointerEventData and RaycastResult (UnityEngine.EventSystems): no UI layout here,
// so raycasts report what the host set with UnityHost.SetPointerOverUI (nothing by default).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
	}

	public class PointerEventData
	{
		public PointerEventData(EventSystem eventSystem) { }
		public Vector2 position { get; set; }
	}

	public class EventSystem : MonoBehaviour
	{
		/// <summary>The last EventSystem enabled.</summary>
		public static EventSystem current { get; set; }

		public int pixelDragThreshold { get; set; } = 5;

		void OnEnable() { current = this; }
		void OnDisable() { if (current == this) current = null; }

		public void RaycastAll(PointerEventData eventDataCurrentPosition, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			foreach (GameObject go in UnityHost.uiHits)
				if (go != null && go.activeInHierarchy) raycastResults.Add(new RaycastResult { gameObject = go });
		}

		public bool IsPointerOverGameObject(int pointerId)
		{
			List<RaycastResult> hits = new List<RaycastResult>();
			RaycastAll(null, hits);
			return hits.Count > 0;
		}
	}
}
