// Stand-in for NGUI 2.x widgets and layout: UIWidget, UILabel, UISprite, UIFont, UISlider, UIGrid, UIRoot.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	Color mColor = Color.white;

	public Color color { get { return mColor; } set { mColor = value; } }

	public float alpha { get { return mColor.a; } set { mColor.a = value; } }

	// Snaps position and scale to whole pixels.
	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition, s = transform.localScale;
		transform.localPosition = new Vector3(R(p.x), R(p.y), p.z);
		transform.localScale = new Vector3(R(s.x), R(s.y), s.z);
	}

	static float R(float v) { return (float)System.Math.Round(v); }
}

public class UILabel : UIWidget
{
	string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }

	public UIFont font;

	// Printed size in units of the font size: half an em a character, one unit a line.
	public Vector2 relativeSize
	{
		get
		{
			string[] lines = mText.Split('\n');
			int w = 0;
			foreach (string l in lines) if (l.Length > w) w = l.Length;
			return new Vector2(w * 0.5f, lines.Length);
		}
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UIFont : MonoBehaviour
{
}

// A change of value is sent as functionName(value) to eventReceiver.
public class UISlider : MonoBehaviour
{
	float mValue = 1f;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";

	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp(value, 0f, 1f);
			if (v == mValue)
				return;
			mValue = v;
			if (eventReceiver != null)
				eventReceiver.SendMessage(functionName, mValue, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	// Puts the active children in cells, in child order: along x (Horizontal) or down y (Vertical),
	// starting a new line after maxPerLine cells (0 = one line).
	public void Reposition()
	{
		int x = 0, y = 0;
		foreach (Transform t in transform)
		{
			if (!t.gameObject.activeSelf) continue;
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 640;

	// Width of the virtual screen: the fixed height times the screen's aspect (640 high on 16:9 gives 1137.8).
	public float GetFixedWidth()
	{
		return manualHeight * (float)Screen.width / Screen.height;
	}
}
