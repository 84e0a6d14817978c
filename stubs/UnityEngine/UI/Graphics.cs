// Stand-in for Unity 5 UI (UnityEngine.UI): Graphic, MaskableGraphic, Text, Image, RawImage, called members only.
// Nothing is drawn; every value set reads back as set.
using System;

namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		[SerializeField]
		protected Color m_Color = Color.white;
		[SerializeField]
		protected Material m_Material;

		public virtual Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public virtual Material material
		{
			get { return m_Material; }
			set { m_Material = value; }
		}

		// RectTransform of the same GameObject (added on demand, like a UI object always has one).
		public RectTransform rectTransform
		{
			get { return transform as RectTransform ?? gameObject.GetComponent<RectTransform>(); }
		}

		public virtual Texture mainTexture
		{
			// Unity's Graphic gives its default white texture here. This stub gives null. Image
			// and RawImage also give null when they have no sprite or texture.
			get { return null; }
		}

		public virtual void SetNativeSize()
		{
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		[SerializeField]
		protected string m_Text = "";
		[SerializeField]
		private Font m_Font;
		[SerializeField]
		private int m_nFontSize = 14;
		[SerializeField]
		private float m_fLineSpacing = 1f;

		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}

		public Font font
		{
			get { return m_Font; }
			set { m_Font = value; }
		}

		public int fontSize
		{
			get { return m_nFontSize; }
			set { m_nFontSize = value; }
		}

		public float lineSpacing
		{
			get { return m_fLineSpacing; }
			set { m_fLineSpacing = value; }
		}
	}

	public class Image : MaskableGraphic
	{
		public enum Type
		{
			Simple,
			Sliced,
			Tiled,
			Filled
		}

		[SerializeField]
		private Sprite m_Sprite;
		[SerializeField]
		private Type m_Type = Type.Simple;
		[SerializeField]
		private float m_fFillAmount = 1f;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		public Type type
		{
			get { return m_Type; }
			set { m_Type = value; }
		}

		public float fillAmount
		{
			get { return m_fFillAmount; }
			set { m_fFillAmount = Mathf.Clamp01(value); }
		}

		public override Texture mainTexture
		{
			get { return m_Sprite == null ? null : m_Sprite.texture; }
		}

		// The RectTransform takes the size of the sprite in pixels.
		public override void SetNativeSize()
		{
			if (m_Sprite == null)
				return;
			RectTransform rt = rectTransform;
			if (rt != null)
				rt.sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
		}
	}

	public class RawImage : MaskableGraphic
	{
		[SerializeField]
		private Texture m_Texture;

		public Texture texture
		{
			get { return m_Texture; }
			set { m_Texture = value; }
		}

		public override Texture mainTexture
		{
			get { return m_Texture; }
		}

		public override void SetNativeSize()
		{
			if (m_Texture == null)
				return;
			RectTransform rt = rectTransform;
			if (rt != null)
				rt.sizeDelta = new Vector2(m_Texture.width, m_Texture.height);
		}
	}
}
