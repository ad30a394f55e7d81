// Stands in for NGUI's widgets and panels (UIRect, UIWidget, UIBasicSprite, UISprite, UI2DSprite, UITexture,
// UILabel, UIPanel): they hold their values (text, sprite, color, alpha, depth, size) and draw or lay out nothing.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mDepth;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    protected Material mMat;

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public int width { get { return mWidth; } set { mWidth = Mathf.Max(2, value); } }
    public int height { get { return mHeight; } set { mHeight = Mathf.Max(2, value); } }
    public virtual Material material { get { return mMat; } set { mMat = value; } }
    public virtual Texture mainTexture { get { return null; } set { } }
    /// <summary>
    /// Changes nothing here, unlike NGUI, which adjusts the widget's size or position to whole
    /// pixels.
    /// </summary>
    public virtual void MakePixelPerfect() { }
}

public abstract class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Filled }
    [SerializeField] protected float mFillAmount = 1f;
    /// <summary>Filled once the code sets its fill, as the editor sets a gauge's sprite (the start shows it).</summary>
    public Type type { get; private set; }
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); type = Type.Filled; } }
}

public class UISprite : UIBasicSprite
{
    [SerializeField] string mSpriteName;
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UI2DSprite : UIBasicSprite
{
    [SerializeField] Sprite mSprite;
    public Sprite sprite2D { get { return mSprite; } set { mSprite = value; } }
}

public class UITexture : UIBasicSprite
{
    [SerializeField] Texture mTexture;
    public override Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;
    [SerializeField] int mDepth;
    public int startingRenderQueue = 3000;
    public Vector4 baseClipRegion;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
}
