// Stand-in for the Unity engine's Camera: renders nothing; maps points between the world, the viewport and
// the screen (Screen.width by Screen.height) from its transform, fieldOfView, orthographic and orthographicSize.
using System;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		[SerializeField] float m_FieldOfView = 60f;
		[SerializeField] float m_NearClipPlane = 0.3f;
		[SerializeField] bool m_Orthographic;
		[SerializeField] float m_OrthographicSize = 5f;
		[SerializeField] float[] m_LayerCullDistances = new float[32];

		// The first enabled camera tagged "MainCamera" on an active object.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.AllObjects())
					if (go.activeInHierarchy && go.tag == "MainCamera")
						foreach (Component c in go.components)
							if (c is Camera cam && cam.enabled && !cam.destroyed) return cam;
				return null;
			}
		}

		public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
		public float nearClipPlane { get { return m_NearClipPlane; } set { m_NearClipPlane = value; } }
		public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		public float[] layerCullDistances { get { return (float[])m_LayerCullDistances.Clone(); } set { m_LayerCullDistances = (float[])value.Clone(); } }

		// Half the view's height and width at one unit in front of the camera (perspective), or in all (orthographic).
		float HalfHeight { get { return m_Orthographic ? m_OrthographicSize : (float)Math.Tan(m_FieldOfView * Math.PI / 360.0); } }
		float Aspect { get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; } }

		// x and y from 0 to 1 across the view, z the distance in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float scale = m_Orthographic ? 1f : p.z;
			return new Vector3(0.5f + p.x / (2f * scale * HalfHeight * Aspect), 0.5f + p.y / (2f * scale * HalfHeight), p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float scale = m_Orthographic ? 1f : position.z;
			float x = (position.x / Screen.width - 0.5f) * 2f * scale * HalfHeight * Aspect;
			float y = (position.y / Screen.height - 0.5f) * 2f * scale * HalfHeight;
			return transform.position + transform.rotation * new Vector3(x, y, position.z);
		}
	}
}
