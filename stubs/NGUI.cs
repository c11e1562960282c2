// Stand-in for NGUI, the UI toolkit for Unity: only the widgets, the event listener and the helpers
// this project calls. Widgets keep their state (sprite, text, depth, size) and draw nothing.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		Left,
		Center,
		Right
	}

	public int depth;
	public Pivot pivot = Pivot.Center;
	public Color color = Color.white;
	public int width;
	public int height;

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;

	// The placeholder art has no pixel size, so the widget keeps its dimensions.
	public void MakePixelPerfect()
	{
	}
}

public class UISlicedSprite : UISprite
{
}

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow
	}

	public string text;
	public UIFont bitmapFont;
	public int fontSize;
	public Effect effectStyle;
	public Color effectColor;

	public UIFont font
	{
		get { return bitmapFont; }
		set { bitmapFont = value; }
	}
}

public class UIAtlas : UnityEngine.Object
{
}

public class UIFont : UnityEngine.Object
{
}

public class UIDrawCall
{
	public enum Clipping
	{
		None,
		SoftClip
	}
}

public class UIPanel : MonoBehaviour
{
	public UIDrawCall.Clipping clipping;
	public Vector4 clipRange;
	public Vector2 clipSoftness;
	public Vector2 clipOffset;
	public bool anchorOffset;
	public bool widgetsAreStatic;
	public int depth;
}

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color hover;
}

/// <summary>
/// Turns the OnPress and OnClick messages that input sends to an object into delegate calls.
/// </summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}

	void OnClick()
	{
		if (onClick != null)
		{
			onClick(gameObject);
		}
	}

	void OnPress(bool isPressed)
	{
		if (onPress != null)
		{
			onPress(gameObject, isPressed);
		}
	}
}

public static class NGUITools
{
	// Adds a child object holding a new widget drawn above every widget already under the parent.
	public static T AddWidget<T>(GameObject go) where T : UIWidget, new()
	{
		int depth = CalculateNextDepth(go);
		GameObject child = new GameObject(typeof(T).Name);
		child.transform.parent = go.transform;
		T widget = child.AddComponent<T>();
		widget.depth = depth;
		return widget;
	}

	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		BoxCollider collider = go.GetComponent<BoxCollider>();
		return collider != null ? collider : go.AddComponent<BoxCollider>();
	}

	public static int CalculateNextDepth(GameObject go)
	{
		int depth = -1;
		foreach (UIWidget widget in go.GetComponentsInChildren<UIWidget>())
		{
			depth = Math.Max(depth, widget.depth);
		}
		return depth + 1;
	}
}
