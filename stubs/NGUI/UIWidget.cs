// Stand-in for NGUI (not served by a registry): widgets, panels, roots and atlases hold their values; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Anything with an alpha that tweens can fade: a widget or a panel.
/// </summary>
public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

/// <summary>
/// A draw call batch of widgets. Nothing is rendered here, so widgets have none.
/// </summary>
public class UIDrawCall
{
	public int renderQueue;
	public int sortingOrder;
}

/// <summary>
/// Base of every drawn element: color, size, depth and pivot, held as values.
/// </summary>
public class UIWidget : UIRect
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;
	[SerializeField] protected Material mMat;

	/// <summary>
	/// Always null: the stand-in batches nothing.
	/// </summary>
	public UIDrawCall drawCall;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { mPivot = value; }
	}

	public virtual int width
	{
		get { return mWidth; }
		set { mWidth = value; }
	}

	public virtual int height
	{
		get { return mHeight; }
		set { mHeight = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public virtual Material material
	{
		get { return mMat; }
		set { mMat = value; }
	}

	/// <summary>
	/// Where the pivot lies within the widget, from (0,0) bottom-left to (1,1) top-right.
	/// </summary>
	public Vector2 pivotOffset
	{
		get
		{
			int p = (int)mPivot;
			return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
		}
	}

	/// <summary>
	/// Sets the size the content asks for; a plain widget has none.
	/// </summary>
	public virtual void MakePixelPerfect() { }
}

/// <summary>
/// Text widget: holds its text, font and size.
/// </summary>
public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] Font mTrueTypeFont;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public int fontSize
	{
		get { return mFontSize; }
		set { mFontSize = value; }
	}

	public Font trueTypeFont
	{
		get { return mTrueTypeFont; }
		set { mTrueTypeFont = value; }
	}

	/// <summary>
	/// Size the text takes with nothing to measure glyphs by: each character half the font size
	/// wide, each line the font size high; color tags such as [ff0000] and [-] take no room.
	/// </summary>
	public Vector2 printedSize
	{
		get
		{
			string[] lines = StripTags(mText).Split('\n');
			int longest = 0;
			for (int i = 0; i < lines.Length; ++i) longest = Mathf.Max(longest, lines[i].Length);
			return new Vector2(longest * mFontSize * 0.5f, lines.Length * mFontSize);
		}
	}

	public override void MakePixelPerfect()
	{
		Vector2 size = printedSize;
		width = Mathf.RoundToInt(size.x);
		height = Mathf.RoundToInt(size.y);
	}

	static string StripTags(string text)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder(text.Length);
		for (int i = 0; i < text.Length; ++i)
		{
			if (text[i] == '[')
			{
				int end = text.IndexOf(']', i);
				if (end > i && end - i <= 7)
				{
					i = end;
					continue;
				}
			}
			sb.Append(text[i]);
		}
		return sb.ToString();
	}
}

/// <summary>
/// Sprite from an atlas: holds the sprite name and fill amount.
/// </summary>
public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;
	[SerializeField] float mFillAmount = 1f;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}

	public override Material material
	{
		get { return mMat != null ? mMat : (mAtlas != null ? mAtlas.spriteMaterial : null); }
		set { mMat = value; }
	}

	/// <summary>
	/// Takes the size of the sprite in its atlas, padding included.
	/// </summary>
	public override void MakePixelPerfect()
	{
		UISpriteData sd = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
		if (sd == null) return;
		width = sd.width + sd.paddingLeft + sd.paddingRight;
		height = sd.height + sd.paddingTop + sd.paddingBottom;
	}
}

/// <summary>
/// Widget showing a whole texture.
/// </summary>
public class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;

	public Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}

	public override void MakePixelPerfect()
	{
		if (mTexture == null) return;
		width = mTexture.width;
		height = mTexture.height;
	}
}

/// <summary>
/// One sprite's place in an atlas texture, with the padding trimmed from it.
/// </summary>
[System.Serializable]
public class UISpriteData
{
	public string name = "Sprite";
	public int x = 0;
	public int y = 0;
	public int width = 0;
	public int height = 0;

	public int paddingLeft = 0;
	public int paddingRight = 0;
	public int paddingTop = 0;
	public int paddingBottom = 0;

	public bool hasPadding { get { return paddingLeft != 0 || paddingRight != 0 || paddingTop != 0 || paddingBottom != 0; } }
}

/// <summary>
/// A texture and material with the list of sprites cut from it.
/// </summary>
public class UIAtlas : MonoBehaviour
{
	[SerializeField] Material material;
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();

	public Material spriteMaterial
	{
		get { return material; }
		set { material = value; }
	}

	public Texture texture { get { return material != null ? material.mainTexture : null; } }

	public List<UISpriteData> spriteList
	{
		get { return mSprites; }
		set { mSprites = value; }
	}

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		for (int i = 0; i < mSprites.Count; ++i)
		{
			if (mSprites[i] != null && mSprites[i].name == name) return mSprites[i];
		}
		return null;
	}
}

/// <summary>
/// Holds its widgets' alpha and clip region; the clip region is the panel's view.
/// </summary>
public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	/// <summary>
	/// Offset the scroll view has moved the clip region by.
	/// </summary>
	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set { mClipOffset = value; }
	}

	/// <summary>
	/// Clip region before the offset: center x, y, then width and height.
	/// </summary>
	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	public Vector2 GetViewSize()
	{
		return new Vector2(mClipRange.z, mClipRange.w);
	}

	public void SetRect(float x, float y, float width, float height)
	{
		mClipRange = new Vector4(x, y, width, height);
	}
}

/// <summary>
/// Top of a UI hierarchy. Every enabled root is in list.
/// </summary>
public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot>();

	public int manualWidth = 1280;
	public int manualHeight = 720;
	public bool fitWidth = false;
	public bool fitHeight = true;

	protected virtual void OnEnable()
	{
		if (!list.Contains(this)) list.Add(this);
	}

	protected virtual void OnDisable()
	{
		list.Remove(this);
	}

	protected virtual void OnDestroy()
	{
		list.Remove(this);
	}

	/// <summary>
	/// Sends the message to every object under every root.
	/// </summary>
	public static void Broadcast(string funcName)
	{
		UIRoot[] roots = list.ToArray();
		for (int i = 0; i < roots.Length; ++i)
		{
			if (roots[i] != null) roots[i].BroadcastMessage(funcName, SendMessageOptions.DontRequireReceiver);
		}
	}
}
