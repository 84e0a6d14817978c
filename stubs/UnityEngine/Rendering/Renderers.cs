// Stand-in for Unity 5 (engine): Renderer, MeshRenderer, SpriteRenderer, TrailRenderer, Material, Shader, Sprite,
// Font, called members only. Nothing is drawn; every value set reads back as set.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField]
		private bool m_bEnabled = true;
		[SerializeField]
		private Material m_SharedMaterial;
		private bool m_bMaterialIsInstance = false;
		[SerializeField]
		private string m_strSortingLayerName = "Default";
		[SerializeField]
		private int m_nSortingOrder = 0;

		public bool enabled
		{
			get { return m_bEnabled; }
			set { m_bEnabled = value; }
		}

		// As in Unity, reading material gives this renderer its own copy of the shared one.
		public Material material
		{
			get
			{
				if (!m_bMaterialIsInstance)
				{
					m_SharedMaterial = m_SharedMaterial != null ? new Material(m_SharedMaterial) : new Material(Shader.Find("Standard"));
					m_bMaterialIsInstance = true;
				}
				return m_SharedMaterial;
			}
			set
			{
				m_SharedMaterial = value;
				m_bMaterialIsInstance = true;
			}
		}

		public string sortingLayerName
		{
			get { return m_strSortingLayerName; }
			set { m_strSortingLayerName = value ?? ""; }
		}

		public int sortingOrder
		{
			get { return m_nSortingOrder; }
			set { m_nSortingOrder = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public sealed class SpriteRenderer : Renderer
	{
		[SerializeField]
		private Sprite m_Sprite;
		[SerializeField]
		private Color m_Color = Color.white;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		public Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}
	}

	public sealed class TrailRenderer : Renderer
	{
		[SerializeField]
		private float m_fTime = 5f;

		public float time
		{
			get { return m_fTime; }
			set { m_fTime = value; }
		}
	}

	public class Shader : Object
	{
		// Every shader name is known here (nothing is drawn with it).
		public static Shader Find(string name)
		{
			// Unlike Unity, whose Shader.Find returns null for a shader it cannot find, this stub
			// never returns null, so a caller's null check never fires here.
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}
	}

	public class Material : Object
	{
		private Texture m_MainTexture;
		private Color m_Color = Color.white;
		private int m_nRenderQueue = -1;

		public Material(Shader shader)
		{
			name = shader == null ? "" : shader.name;
		}

		public Material(Material source)
		{
			if (source == null)
				return;
			m_MainTexture = source.m_MainTexture;
			m_Color = source.m_Color;
			m_nRenderQueue = source.m_nRenderQueue;
			name = source.name;
		}

		public Texture mainTexture
		{
			get { return m_MainTexture; }
			set { m_MainTexture = value; }
		}

		public Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		// -1 until set: the shader's own queue (geometry, 2000).
		public int renderQueue
		{
			get { return m_nRenderQueue < 0 ? 2000 : m_nRenderQueue; }
			set { m_nRenderQueue = value; }
		}
	}

	public sealed class Sprite : Object
	{
		private Texture2D m_Texture;
		private Rect m_Rect;
		private Vector2 m_vPivot;
		private float m_fPixelsPerUnit = 100f;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return Create(texture, rect, pivot, 100f);
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			if (texture == null)
			{
				Debug.LogError("Sprite.Create: texture is null");
				return null;
			}
			Sprite sprite = new Sprite();
			sprite.m_Texture = texture;
			sprite.m_Rect = rect;
			sprite.m_vPivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
			sprite.m_fPixelsPerUnit = pixelsPerUnit;
			return sprite;
		}

		public Texture2D texture
		{
			get { return m_Texture; }
		}

		public Rect rect
		{
			get { return m_Rect; }
		}

		// In pixels from the rect's lower left corner, as in Unity.
		public Vector2 pivot
		{
			get { return m_vPivot; }
		}
	}

	public sealed class Font : Object
	{
		public Font()
		{
		}

		public Font(string name)
		{
			this.name = name;
		}
	}
}
