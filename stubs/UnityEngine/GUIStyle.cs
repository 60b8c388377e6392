// Stands in for the Unity engine: GUI styles and the skin. They keep their values; the stand-in draws nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter = 1,
		UpperRight = 2,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5,
		LowerLeft = 6,
		LowerCenter = 7,
		LowerRight = 8
	}

	[Serializable]
	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = new Color(0f, 0f, 0f, 1f);
	}

	[Serializable]
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public bool wordWrap;

		static GUIStyle noneStyle = new GUIStyle();
		public static GUIStyle none
		{
			get
			{
				return noneStyle;
			}
		}
	}

	/// <summary>
	/// The styles GUI.skin answers by name (case-insensitive). A name never asked for before gets a new
	/// style, so every GetStyle finds one and the host can give it a background.
	/// </summary>
	public class GUISkin
	{
		Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>(StringComparer.OrdinalIgnoreCase);

		public GUIStyle box
		{
			get
			{
				return GetStyle("box");
			}
		}

		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle style;
			if(!styles.TryGetValue(styleName, out style))
			{
				style = new GUIStyle();
				styles[styleName] = style;
			}
			return style;
		}
	}
}
