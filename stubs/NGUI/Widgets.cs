// Stand-in for the NGUI add-on's widgets (not the real library): labels, sprites, textures,
// sliders and the UI root keep their readable state; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	/// <summary>The nearest widget above this one in the hierarchy, or null.</summary>
	public UIWidget parent
	{
		get
		{
			for (Transform t = transform.parent; t != null; t = t.parent)
			{
				UIWidget w = t.GetComponent<UIWidget>();
				if (w != null) return w;
			}
			return null;
		}
	}

	public virtual string Describe() { return "UIWidget: " + color; }
}

public class UILabel : UIWidget
{
	public string text = "";

	public override string Describe() { return "UILabel: " + text; }
}

public class UISprite : UIWidget
{
	public string spriteName;

	public override string Describe() { return "UISprite: " + spriteName + " " + color; }
}

public class UITexture : UIWidget
{
	public Texture mainTexture;

	public override string Describe() { return "UITexture: " + (mainTexture != null ? mainTexture.name : "none"); }
}

public class UISlider : MonoBehaviour
{
	[SerializeField] float mValue = 1f;

	/// <summary>The fill, kept within 0..1.</summary>
	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}

	public string Describe() { return "UISlider: " + mValue; }
}

public class UIRoot : MonoBehaviour
{
}
