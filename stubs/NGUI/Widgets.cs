// Stand-in for NGUI's widgets (an Asset-Store GUI package): labels, inputs, toggles, sliders,
// text lists, sprites, textures and fonts. Nothing is drawn: each keeps its state to be read.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
}

// value and text are one value; setting it also sets the text of its label.
public class UIInput : MonoBehaviour
{
	public UILabel label;
	string current = string.Empty;

	public string value
	{
		get { return current; }
		set
		{
			current = value;
			if (label != null) label.text = value;
		}
	}

	public string text
	{
		get { return value; }
		set { this.value = value; }
	}
}

public class UIToggle : MonoBehaviour
{
	public bool value;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UITextList : MonoBehaviour
{
	public readonly List<string> lines = new List<string>();

	public void Add(string text)
	{
		lines.Add(text);
	}

	public void Clear()
	{
		lines.Clear();
	}
}

public class UISprite : MonoBehaviour
{
	public Color color = Color.white;
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}

public class UIFont : MonoBehaviour
{
}
