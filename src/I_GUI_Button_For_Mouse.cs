/*
 * Draws a button on each GUI pass with a texture chosen from its mouse state (off, active, hover
 * or normal), either directly or as a crossfade from the previous state's texture. OnGUI runs
 * three steps in order: the base VirtualDraw, then CalculateCurrentTexture, which picks and draws
 * the texture, then AvtoDetectedEvent, which plays the hover sound when the cursor enters
 * resultRectPixel. Style holds the four textures. For animated textures it also splits the texture
 * into a uvTileX by uvTileY grid of frames and picks the current cell from Time.time. Start points
 * both fade ends at the normal texture, so a later state change has something to fade from.
 */
using UnityEngine;

public class I_GUI_Button_For_Mouse : I_GUI_Button
{
	public Style my_Style;

	public enum TypeStateGUIStyle
	{
		off,
		normal,
		hover,
		active
	}

	/// <summary>
	/// Serializable so that Unity stores the textures and atlas settings with the component.
	/// </summary>
	[System.Serializable]
	public class Style
	{
		public Texture2D offTexture;
		public Texture2D normalTexture;
		public Texture2D hoverTexture;
		public Texture2D activeTexture;

		public bool isAnimationTexture;
		public int framesPerSecond = 25;
		public int uvTileX = 24;
		public int uvTileY  = 1;
		/// <summary>
		/// Builds a new array on every read, with one UV rectangle per cell in row-major order
		/// starting from the top row, since UV y grows upward. With 24x1, cell 5 has width 1/24, x
		/// 5/24, height 1 and y 1-1-0 = 0. With two rows, row 0 gets y 0.5 and row 1 gets y 0.
		/// </summary>
		Rect[] rectsAtlas 
		{
			get{
				Rect[] newRects = new Rect[uvTileX*uvTileY];
				for (int i=0; i<newRects.Length; i++)
				{
					newRects[i].width = 1f/uvTileX;
					newRects[i].height = 1f/uvTileY;
					float indexX = i%uvTileX;
					float indexY = i/uvTileX;
					newRects[i].x = indexX*newRects[i].width;
					newRects[i].y = 1 - newRects[i].height - indexY*newRects[i].height;
				}
				return newRects;
			}
			set{}
		}
		
		public Rect CurrentRect
		{
			get{
				// The frame index comes from elapsed time. At 25 fps, a Time.time of 2.3 gives 57,
				// and with 24 cells the wrap below turns that into frame 9.
				int indexRect = (int)(Time.time * framesPerSecond);
				indexRect %= rectsAtlas.Length; // зацикливаем
				Vector2 currentSize = new Vector2(rectsAtlas[indexRect].width,rectsAtlas[indexRect].height);
				Vector2 beginPosition = new Vector2(rectsAtlas[indexRect].x,rectsAtlas[indexRect].y);
				return new Rect(beginPosition.x,beginPosition.y,currentSize.x,currentSize.y);
			}
		}
		
		/// <summary>
		/// Maps a TypeStateGUIStyle value, passed as an int, to its texture; any other int returns
		/// null.
		/// </summary>
		Texture2D GetTextureForStateStyle (int state)
		{
			if (state == (int)TypeStateGUIStyle.normal) return normalTexture;
			if (state == (int)TypeStateGUIStyle.active) return activeTexture;
			if (state == (int)TypeStateGUIStyle.hover) return hoverTexture;
			if (state == (int)TypeStateGUIStyle.off) return offTexture;
			return null;
		}
		
		public Texture2D GetCurrentTexture (int state)
		{
			return GetTextureForStateStyle(state);
		}
	}
	
	public AudioClip soundHover;

	protected override void Start ()
	{
		base.Start ();
		// The fade ends and lastStateStyle both start at normal, so no fade begins until the state
		// first differs from normal.
		previewTexture = targetTexture = my_Style.normalTexture;
		lastStateStyle = (int)TypeStateGUIStyle.normal;
	}

	/// <summary>
	/// Input.mousePosition counts y from the bottom of the screen while GUI rects count from the
	/// top, so y is passed through DigMetods.Upend with Screen.height before the test. While onGUI
	/// is false the button is never hovered.
	/// </summary>
	bool isHover {get{
			if (!onGUI)
				return false;
			Vector2 mouse_p = new Vector2(Input.mousePosition.x,DigMetods.Upend(Input.mousePosition.y,Screen.height));
			return resultRectPixel.Contains(mouse_p);
		}set{}}

	void OnGUI ()
	{
		VirtualDraw ();
		CalculateCurrentTexture ();
		AvtoDetectedEvent ();
	}

	bool lastIsHover;
	/// <summary>
	/// Calls OnHover only on the pass where the cursor enters, not while it stays or when it
	/// leaves; lastIsHover holds the previous OnGUI pass's result.
	/// </summary>
	void AvtoDetectedEvent ()
	{
		if (isHover != lastIsHover)
			if (isHover)
				OnHover ();
		lastIsHover = isHover;
	}

	/// <summary>
	/// Checks off, active, hover, then normal, and a state wins only if its texture is assigned;
	/// otherwise the next check runs. For example, pressed with no activeTexture but hovered with a
	/// hoverTexture gives hover. The final fallback is normal even when normalTexture is empty.
	/// </summary>
	int stateGUIStyle {get{
			if (!onGUI)
				if (my_Style.offTexture) return (int)TypeStateGUIStyle.off;
			if(isPressed)
				if (my_Style.activeTexture) return (int)TypeStateGUIStyle.active;
			if (isHover)
				if (my_Style.hoverTexture) return (int)TypeStateGUIStyle.hover;
			if (my_Style.normalTexture) return (int)TypeStateGUIStyle.normal;
			return (int)TypeStateGUIStyle.normal;
		}set{}}


	void CalculateCurrentTexture ()
	{
		if (useSmoothingChangeState)
		{
			// On a state change it saves the old and new textures and the start time.
			// lastStateStyle is updated last so that the old state is still readable when
			// previewTexture is set.
			if (lastStateStyle != stateGUIStyle)
			{
				previewTexture = my_Style.GetCurrentTexture(lastStateStyle);
				targetTexture = my_Style.GetCurrentTexture(stateGUIStyle);
				timeStartChangedState = Time.realtimeSinceStartup;
				lastStateStyle = stateGUIStyle;
			}
			SmoothingChangeState ();
		}
		else 
		{
			// Without smoothing, the current state's texture is drawn in full each pass, as an
			// atlas cell when isAnimationTexture is set.
			if (my_Style.isAnimationTexture)GUI.DrawTextureWithTexCoords(resultRectPixel,my_Style.GetCurrentTexture(stateGUIStyle),my_Style.CurrentRect);
			else GUI.DrawTexture(resultRectPixel,my_Style.GetCurrentTexture(stateGUIStyle));
		}

	}

	void SmoothingChangeState ()
	{
		// lerp passes 1 once the fade time is over; then only the plain draw runs.
		float lerp = (Time.realtimeSinceStartup - timeStartChangedState)/timeSmoothingState;
		if (lerp > 1) 
		{
			if (my_Style.isAnimationTexture)GUI.DrawTextureWithTexCoords(resultRectPixel,my_Style.GetCurrentTexture(stateGUIStyle),my_Style.CurrentRect);
			else GUI.DrawTexture(resultRectPixel,my_Style.GetCurrentTexture(stateGUIStyle));
			return;
		}
		// Crossfade: the old texture is drawn at alpha (1-lerp), then the new one at alpha lerp.
		// With timeSmoothingState 0.5 and 0.2 s since the change, lerp is 0.4, so the old texture
		// shows at 60% of color.a and the new one at 40%.
		if (my_Style.isAnimationTexture)
		{
			GUI.color = new Color(color.r,color.g,color.b,color.a*(1-lerp));
			GUI.DrawTextureWithTexCoords(resultRectPixel,previewTexture,my_Style.CurrentRect);
			GUI.color = new Color(color.r,color.g,color.b,color.a*lerp);
			GUI.DrawTextureWithTexCoords(resultRectPixel,targetTexture,my_Style.CurrentRect);
		}
		else
		{
			GUI.color = new Color(color.r,color.g,color.b,color.a*(1-lerp));
			GUI.DrawTexture(resultRectPixel,previewTexture);
			GUI.color = new Color(color.r,color.g,color.b,color.a*lerp);
			GUI.DrawTexture(resultRectPixel,targetTexture);
		}
		// GUI.color applies to every later GUI call, so it is reset to this component's color.
		GUI.color = color;
	}


	void OnHover ()
	{
		// Uses the base class's PlaySound with the hover clip.
		PlaySound(soundHover);
	}
}
