// Stand-in for Unity's Camera (UnityEngine): an orthographic camera; screen points convert through its transform
// (full-screen viewport, orthographicSize half-height, aspect from Screen). Camera.main is the one tagged MainCamera.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		float m_size = 5f;

		public static Camera main
		{
			get
			{
				foreach (Object o in UnityHost.FindAll(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (c.enabled && c.gameObject.tag == "MainCamera") return c;
				}
				return null;
			}
		}

		public float orthographicSize { get { return m_size; } set { m_size = value; } }
		public float aspect { get { return Screen.height == 0 ? 1f : Screen.width / (float)Screen.height; } }
		internal float nearClipPlane { get { return 0.3f; } }

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}

		/// <summary>position.z is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 v = ScreenToViewportPoint(position);
			Vector3 local = new Vector3((v.x * 2f - 1f) * m_size * aspect, (v.y * 2f - 1f) * m_size, position.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(origin, transform.rotation * Vector3.forward);
		}
	}
}
