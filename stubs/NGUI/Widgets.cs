// Stand-in for NGUI's widgets, panels, slider, scroll view, spring panel and root: plain data, no drawing.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int width { get { return mWidth; } set { mWidth = value; } }

	public void SetDimensions(int _width, int _height)
	{
		mWidth = _width;
		mHeight = _height;
	}
}

public class UISprite : UIWidget
{
	[SerializeField] protected UIAtlas mAtlas;
	[SerializeField] protected string mSpriteName;

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

	// Sprite sizes are not kept, so only the scale goes back to one.
	public void MakePixelPerfect()
	{
		transform.localScale = Vector3.one;
	}
}

public class UILabel : UIWidget
{
	[SerializeField] protected string mText = "";

	public string text { get { return mText; } set { mText = value; } }
}

public class UITexture : UIWidget
{
	[SerializeField] protected Texture mTexture;

	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

public class UIAtlas : MonoBehaviour
{
}

public class UIPanel : UIRect
{
	[SerializeField] protected float mAlpha = 1f;
	[SerializeField] protected int mDepth;

	public override float alpha { get { return mAlpha; } set { mAlpha = System.Math.Clamp(value, 0f, 1f); } }
	public int depth { get { return mDepth; } set { mDepth = value; } }

	// 클립 영역은 그리는 쪽만 읽는다: 여기는 그리지 않는다.
	public void SetRect(float _x, float _y, float _width, float _height)
	{
	}
}

public class UISlider : MonoBehaviour
{
	[SerializeField] protected float mValue = 1f;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	public float value
	{
		get { return mValue; }
		set
		{
			// Here onChange runs on every set, even when the clamped value is unchanged. NGUI's
			// slider runs it only when the value actually changes.
			mValue = System.Math.Clamp(value, 0f, 1f);
			EventDelegate.Execute(onChange);
		}
	}
}

public class UIScrollView : MonoBehaviour
{
}

// While enabled, springs its transform's local position to target, then switches itself off.
public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	void Update()
	{
		Vector3 pos = transform.localPosition;
		if (Vector3.Distance(pos, target) < 0.1f)
		{
			transform.localPosition = target;
			enabled = false;
			return;
		}
		// NGUIMath.SpringLerp: 1 ms steps of strength/1000 each.
		float dt = System.Math.Min(Time.deltaTime, 1f);
		float f = 1f - (float)System.Math.Pow(1.0 - 0.001 * strength, System.Math.Round(dt * 1000f));
		transform.localPosition = pos + (target - pos) * f;
	}
}

public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot>();

	public int manualHeight = 720;

	static UIRoot()
	{
		EngineLoop.OnReset += () => list.Clear();
	}

	void OnEnable()
	{
		list.Add(this);
	}

	void OnDisable()
	{
		list.Remove(this);
	}
}
