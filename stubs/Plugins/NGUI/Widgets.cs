// Stands in for NGUI's widgets, atlases and fonts (UIWidget, UILabel, UISprite, UISlicedSprite, UITexture,
// UIAtlas, UIFont). Written from the project's calls: each keeps what is set on it; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { Left, Center }

    Color mColor = Color.white;
    Pivot mPivot = Pivot.Center;
    int mDepth;
    Material mMaterial;
    Texture mTexture;

    public Color color { get { return mColor; } set { mColor = value; } }
    public float alpha { get { return mColor.a; } set { Color c = mColor; c.a = value; mColor = c; } }
    public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    /// <summary>The art isn't here: a widget whose material was never set has a blank one.</summary>
    public virtual Material material { get { return mMaterial ?? (mMaterial = new Material()); } set { mMaterial = value; } }
    public virtual Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public enum Effect { None, Outline }

    string mText = "";
    UIFont mFont;
    int mLineWidth;
    bool mPassword;
    Effect mEffectStyle = Effect.None;
    Color mEffectColor = Color.black;
    Vector2 mEffectDistance = new Vector2(1f, 1f);

    public string text { get { return mText; } set { mText = value ?? ""; } }
    public UIFont font { get { return mFont; } set { mFont = value; } }
    public int lineWidth { get { return mLineWidth; } set { mLineWidth = value; } }
    public bool password { get { return mPassword; } set { mPassword = value; } }
    public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }
    public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }
    public Vector2 effectDistance { get { return mEffectDistance; } set { mEffectDistance = value; } }

    /// <summary>Width 1 per line; height is the number of lines of the text (there are no glyph metrics here).</summary>
    public Vector2 relativeSize
    {
        get
        {
            int lines = 1;
            foreach (char c in mText) if (c == '\n') lines++;
            return new Vector2(1f, lines);
        }
    }
}

public class UISprite : UIWidget
{
    public enum Type { Simple, Sliced }

    UIAtlas mAtlas;
    string mSpriteName = "";
    float mFillAmount = 1f;
    Type mType = Type.Simple;

    public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
    public virtual Type type { get { return mType; } set { mType = value; } }
}

public class UISlicedSprite : UISprite
{
    public override Type type { get { return Type.Sliced; } set { } }
}

public class UITexture : UIWidget
{
}

public class UIAtlas : MonoBehaviour
{
    public class Sprite
    {
        public string name = "Unity Bug";
        public Rect outer = new Rect(0f, 0f, 1f, 1f);
    }

    public List<Sprite> spriteList = new List<Sprite>();

    /// <summary>The sprite of that name; the art is not here, so an unknown name gives a blank 1x1 sprite of that name.</summary>
    public Sprite GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        foreach (Sprite s in spriteList) if (s.name == name) return s;
        Sprite blank = new Sprite { name = name };
        spriteList.Add(blank);
        return blank;
    }
}

public class UIFont : MonoBehaviour
{
}
