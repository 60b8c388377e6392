/*
 * Turns I_GUI_Button into a toggle. A click reported by isClickButton flips isToggleState at most
 * once between LateUpdates. The toggle draws one of five Style textures, chosen from the toggle
 * state, the onLock and onGUI flags and the pressed state. Style can also animate a sprite sheet
 * timed from Time.time. With useSmoothingChangeState, a state change cross-fades from the old
 * texture to the new one over timeSmoothingState.
 */
using UnityEngine;
[ExecuteInEditMode]
public class I_GUI_Toggle : I_GUI_Button 
{
	
	[System.Serializable]
	public class Style
	{
		public Texture2D offTexture;
		public Texture2D normalTexture;
		public Texture2D activeTexture;
		
		
		public Texture2D normalTexture2;
		public Texture2D activeTexture2;
		
		
		public bool isAnimationTexture;
        public int framesPerSecond = 25;
        public int uvTileX = 24;
        public int uvTileY = 1;
		
		public Rect CurrentRect
        {
        	get
        	{
        		float currentTime = Time.time;
	            // The frame comes from absolute time. At 25 fps and Time.time 2.3 the index is 57,
	            // and with 24x1 tiles 57 % 24 = 9, the tenth cell from the left.
	            int index = (int)(currentTime * framesPerSecond);
	            index = index % rectsAtlas.Length;
	
	            Vector2 resultSize = new Vector2(rectsAtlas[index].width, rectsAtlas[index].height);
	            Vector2 resultOffset = new Vector2(rectsAtlas[index].x, rectsAtlas[index].y);
	            
	            return new Rect(resultOffset.x, resultOffset.y, resultSize.x, resultSize.y);
        	}
        }
        
        private Rect[] rectsAtlas 
		{
			get 
			{
				Rect[] arrRectTile = new Rect[uvTileX * uvTileY];
				for(int i = 0; i < arrRectTile.Length; i ++)
				{
					arrRectTile[i].width = 1.0f / uvTileX;
                	arrRectTile[i].height = 1.0f / uvTileY;
                	
                	var col = i % uvTileX;
                	var row = i / uvTileX;
                	
                	arrRectTile[i].x = col * arrRectTile[i].width;
                	arrRectTile[i].y = 1.0f - arrRectTile[i].height - row * arrRectTile[i].height;
				}
				return arrRectTile;
	         }
			set 
			{
			}
		}
		
		private Texture2D GetTextureForStateStyle(int state)
		{
			// Any int outside TypeStateGUIStyle returns null.
			if(state == (int)TypeStateGUIStyle.normal) return this.normalTexture;
			else if(state == (int)TypeStateGUIStyle.active) return this.activeTexture;
			else if(state == (int)TypeStateGUIStyle.off) return this.offTexture;
			else if(state == (int)TypeStateGUIStyle.normal2) return this.normalTexture2;
			else if(state == (int)TypeStateGUIStyle.active2) return this.activeTexture2;
			return null;
		}
		
		
		
		public Texture2D GetCurrentTexture(int state)
		{
			return GetTextureForStateStyle(state);
		}
	}

	/// <summary>
	/// stateGUIStyle returns these ints, lastStateStyle stores them, and Style.GetCurrentTexture
	/// maps them to textures.
	/// </summary>
	public enum TypeStateGUIStyle
	{
		off = 0,
		normal = 1,
		active = 2,
		normal2 = 3,
		active2 = 4
	}
	public  bool useAsButton;
	public bool isToggleState;
	
	
	public Style my_Style;
	
	public bool isFirstPressedOnFrame;
	
	/// <summary>
	/// VirtualUpdate calls this every frame. The first flip clears isFirstPressedOnFrame, so
	/// another call that reports a click before the next LateUpdate does not flip again. With
	/// useAsButton set, it never flips.
	/// </summary>
	public override bool isClickButton ()
	{
		bool resultIsClickButton = base.isClickButton ();
		if(isFirstPressedOnFrame && resultIsClickButton && useAsButton == false)
		{
			isFirstPressedOnFrame = false;
			isToggleState = !isToggleState;
		}
		return resultIsClickButton;
	}
	
	private int stateGUIStyle
	{
		get
		{
			if(isToggleState)
			{
				// The off state wins only when offTexture exists and onLock or onGUI is false.
				// Otherwise, pressed in front picks active2 if present; else normal2 is used, or
				// normal when normalTexture2 is missing.
				if((this.onLock == false && my_Style.offTexture != null) || (this.onGUI == false && my_Style.offTexture != null)) return (int)TypeStateGUIStyle.off;
				else if(isPressed && IsFrontButtonInPosition() && my_Style.activeTexture2 != null ) return (int)TypeStateGUIStyle.active2;
				else if(this.my_Style.normalTexture2 != null) return (int)TypeStateGUIStyle.normal2;
				else return (int)TypeStateGUIStyle.normal;
			}else
			{
				if((onLock == false && my_Style.offTexture != null) || (onGUI == false && my_Style.offTexture != null))return (int)TypeStateGUIStyle.off;
				else
				if(isPressed && IsFrontButtonInPosition() && my_Style.activeTexture != null ) return (int)TypeStateGUIStyle.active;
				else if(my_Style.normalTexture != null) return (int)TypeStateGUIStyle.normal;
				else return (int)TypeStateGUIStyle.normal;
				
			}
		}
		set
		{
			
		}
	}
	
	#region MonoBehaviour        

    protected override void OnEnable()
    {
        AddButtonInActive(this);
        VirtualOnEnable();
    }

    protected override void OnDisable()
    {
        RemoveButtonFromActive(this);
        VirtualOnDisable();
    }

    protected virtual void Awake()
    {
        VirtualAwake();
    }

    private void OnGUI()
    {
        VirtualDraw();
    }

    private void Update()
    {
        VirtualUpdate();
    }

    private void LateUpdate()
    {
        VirtualLateUpdate();
    }
    #endregion
    #region VirtualMethod

    protected override void VirtualOnEnable()
    {
        base.VirtualOnEnable();
    }

    protected override void VirtualOnDisable()
    {
        base.VirtualOnDisable();
    }

    public override void VirtualAwake()
    {
        base.VirtualAwake();
        // The first fade begins from the normal texture whenever the initial state differs from
        // normal.
        lastStateStyle = (int)TypeStateGUIStyle.normal;
    }

    public override void VirtualDraw()
    {
    	BeginGroup();
        base.VirtualDraw();
        CalculateCurrentTexture();
        EndGroup();
    }

    public override void VirtualUpdate()
    {	
        base.VirtualUpdate();
        if(isClickButton())
        {

        }
    }

    public override void VirtualLateUpdate()
    {
        base.VirtualLateUpdate();
        isFirstPressedOnFrame = true;
    }       

    #endregion
	
	private void CalculateCurrentTexture()
	{
		if(useSmoothingChangeState)
		{
			// The old and new textures and the start time are captured once per change. Updating
			// lastStateStyle keeps later OnGUI events from restarting the fade.
			if(lastStateStyle != stateGUIStyle)
			{
				previewTexture = my_Style.GetCurrentTexture(lastStateStyle);
				targetTexture = my_Style.GetCurrentTexture(stateGUIStyle);
															   
				timeStartChangedState = Time.realtimeSinceStartup;
			
				lastStateStyle = stateGUIStyle;
			}
			SmoothingChangeState();
			
		
		}else
		{
			if(my_Style.isAnimationTexture)
				GUI.DrawTextureWithTexCoords(resultRectPixel,my_Style.GetCurrentTexture(stateGUIStyle),my_Style.CurrentRect);
			else
				GUI.DrawTexture(resultRectPixel,my_Style.GetCurrentTexture(stateGUIStyle));
	    }
	}
	
	void SmoothingChangeState()
	{
		// With timeSmoothingState 0.2, at 0.05 s the factor is 0.25, so the old texture draws at
		// 75% alpha and the new at 25%. Real time keeps the fade running when timeScale is 0.
		float lerpFactor = (Time.realtimeSinceStartup - timeStartChangedState) / timeSmoothingState;
		
		if(lerpFactor > 1)
		{
			if(my_Style.isAnimationTexture)
				GUI.DrawTextureWithTexCoords(resultRectPixel, my_Style.GetCurrentTexture(stateGUIStyle), my_Style.CurrentRect);
			else
				GUI.DrawTexture(resultRectPixel, my_Style.GetCurrentTexture(stateGUIStyle));
		}else
		{
			if(my_Style.isAnimationTexture)
			{
				GUI.color = new Color(color.r, color.g, color.b, color.a * (1-lerpFactor));
				GUI.DrawTextureWithTexCoords(resultRectPixel, previewTexture, my_Style.CurrentRect);
				GUI.color = new Color(color.r, color.g, color.b, color.a * lerpFactor);
				GUI.DrawTextureWithTexCoords(resultRectPixel, targetTexture, my_Style.CurrentRect);
				
			}else
			{
				GUI.color = new Color(color.r, color.g, color.b, color.a * (1-lerpFactor));
				GUI.DrawTexture(resultRectPixel, previewTexture);
				
				GUI.color = new Color(color.r, color.g, color.b, color.a * lerpFactor);
				GUI.DrawTexture(resultRectPixel, targetTexture);
			}
			// Restores the element colour so later GUI draws are not faded.
			GUI.color = color;
		}
	}
	
	
	private Texture2D GetCurrentTexture()
	{
		// Only off, normal and active are covered; the second-set states return null.
		if(stateGUIStyle == (int)TypeStateGUIStyle.off) return my_Style.offTexture;
		else if(stateGUIStyle == (int)TypeStateGUIStyle.normal) return my_Style.normalTexture;
		else if(stateGUIStyle == (int)TypeStateGUIStyle.active) return my_Style.activeTexture;
		
		return null;
	}
}
