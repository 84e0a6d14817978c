// Stand-in for Unity 5 (engine): Camera and CameraClearFlags, called members only. Nothing is drawn; the screen
// mapping is a plain orthographic one (camera axis-aligned, looking along +z).
using System;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		Color = 2,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	public sealed class Camera : Behaviour
	{
		[SerializeField]
		private float m_fOrthographicSize = 5f;
		[SerializeField]
		private CameraClearFlags m_ClearFlags = CameraClearFlags.Skybox;
		[SerializeField]
		private RenderTexture m_TargetTexture;
		[SerializeField]
		private float m_fNearClipPlane = 0.3f;
		// The game's cameras are 2D ones; the screen mapping here is always the orthographic one.
		[SerializeField]
		private bool m_bOrthographic = true;

		public float orthographicSize
		{
			get { return m_fOrthographicSize; }
			set { m_fOrthographicSize = value; }
		}

		public CameraClearFlags clearFlags
		{
			get { return m_ClearFlags; }
			set { m_ClearFlags = value; }
		}

		public RenderTexture targetTexture
		{
			get { return m_TargetTexture; }
			set { m_TargetTexture = value; }
		}

		public bool orthographic
		{
			get { return m_bOrthographic; }
			set { m_bOrthographic = value; }
		}

		// The first enabled camera tagged MainCamera; when none is tagged, the first enabled camera.
		public static Camera main
		{
			get
			{
				Camera[] arrCameras = Object.FindObjectsOfType<Camera>();
				Camera first = null;
				for (int i = 0; i < arrCameras.Length; i++)
				{
					Camera cam = arrCameras[i];
					if (cam == null || !cam.enabled || !cam.gameObject.activeInHierarchy)
						continue;
					if (cam.gameObject.CompareTag("MainCamera"))
						return cam;
					if (first == null)
						first = cam;
				}
				return first;
			}
		}

		private int pixelWidth
		{
			get { return m_TargetTexture != null ? m_TargetTexture.width : Screen.width; }
		}

		private int pixelHeight
		{
			get { return m_TargetTexture != null ? m_TargetTexture.height : Screen.height; }
		}

		// World units per screen pixel.
		private float UnitsPerPixel
		{
			get { return pixelHeight == 0 ? 0f : (2f * m_fOrthographicSize) / pixelHeight; }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 camPos = transform.position;
			float fUnit = UnitsPerPixel;
			return new Vector3(camPos.x + (position.x - pixelWidth * 0.5f) * fUnit,
				camPos.y + (position.y - pixelHeight * 0.5f) * fUnit,
				camPos.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 camPos = transform.position;
			float fUnit = UnitsPerPixel;
			if (fUnit == 0f)
				return new Vector3(0f, 0f, position.z - camPos.z);
			return new Vector3((position.x - camPos.x) / fUnit + pixelWidth * 0.5f,
				(position.y - camPos.y) / fUnit + pixelHeight * 0.5f,
				position.z - camPos.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			float fW = pixelWidth;
			float fH = pixelHeight;
			return new Vector3(fW == 0f ? 0f : position.x / fW, fH == 0f ? 0f : position.y / fH, position.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			return ScreenToViewportPoint(WorldToScreenPoint(position));
		}

		// From the near plane at the screen point, along the camera's view axis.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, m_fNearClipPlane));
			return new Ray(origin, Vector3.forward);
		}

		public void Render()
		{
		}
	}
}
