using UnityEngine;

[ExecuteInEditMode] //исполняем скрипт и в редакторе в том числе 
public class I_GUI_ButtonTouch : I_GUI_Button
{
	/// <summary>
	/// The enum order matters: the integer values are stored in state and lastStateStyle and passed
	/// to GetCurrentTexture.
	/// </summary>
	public enum TypeStateGUIStyle { off, normal, active, _lock };

	public Style my_Style;

	/// <summary>
	/// Priority is lock, then off, then pressed. Each state applies only if it has a texture;
	/// otherwise the button falls back to normal.
	/// </summary>
	private int stateGUIStyle { get{
		if(!onLock && my_Style.lockTexture != null) return (int)TypeStateGUIStyle._lock;
		if(!onGUI && my_Style.offTexture != null) return (int)TypeStateGUIStyle.off;
		if(isPressed && IsFrontButtonInPosition() && my_Style.activeTexture != null) return (int)TypeStateGUIStyle.active;
		if(my_Style.normalTexture != null) return (int)TypeStateGUIStyle.normal;
		return (int)TypeStateGUIStyle.normal;
	}}

	[System.Serializable]
	public class Style
	{
		public Texture2D lockTexture;
		public Texture2D offTexture;
		public Texture2D normalTexture;
		public Texture2D activeTexture;
		//-----------
		public bool isAnimationTexture;
		public int framesPerSecond = 25;
		public int uvTileX = 24;
		public int uvTileY = 1;
		public Rect CurrentRect {
			get{
				// Frames advance with scaled time, so the sprite animation freezes when timeScale
				// is 0.
				int index = (int)(Time.time * framesPerSecond); //из-за того, что все спрайты отключены - остановка анимации происходит при выходе приложения в фон
				int idCurrentSprite = index % rectsAtlas.Length;
				Vector2 size = new Vector2(rectsAtlas[idCurrentSprite].width, rectsAtlas[idCurrentSprite].height);
				Vector2 pos = new Vector2(rectsAtlas[idCurrentSprite].x, rectsAtlas[idCurrentSprite].y);
				
				return new Rect(pos.x, pos.y, size.x, size.y);
			}
		}
		private Rect[] rectsAtlas{
			get{
				// A uvTileX by uvTileY grid of UV rects, listed from the top row down because the
				// rects are y-flipped. For example, 24x1 gives cells 1/24 wide and full height.
				Rect[] result = new Rect[uvTileX * uvTileY];
				for(int i = 0; i < result.Length; i++)
				{
					result[i].width = 1f / uvTileX;
					result[i].height = 1f / uvTileY;
					
					float x = i % uvTileX;
					float y = i / uvTileX;
					
					result[i].x = x * result[i].width;
					result[i].y = 1 - result[i].height - y * result[i].height;
				}
				return result;
			}
			set{}
		}

		public Texture2D GetCurrentTexture(int state)
		{
			if(state == (int)TypeStateGUIStyle._lock) return lockTexture;
			else if(state == (int)TypeStateGUIStyle.normal) return normalTexture;
			else if(state == (int)TypeStateGUIStyle.active) return activeTexture;
			else if(state == (int)TypeStateGUIStyle.off) return offTexture;
			return null;
		}
	}

	/// <summary>
	/// As the base handlers do, these keep the button in AllActiveButtons only while it is enabled
	/// and active.
	/// </summary>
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

	protected void Awake()
	{
		VirtualAwake();
	}
	public override void VirtualAwake ()
	{
		base.VirtualAwake();
		previewTexture = targetTexture = my_Style.normalTexture;
		lastStateStyle = (int)TypeStateGUIStyle.normal;
	}
	
	void OnGUI()
	{
		VirtualDraw();
	}

	//как только все компоненты в сцене -> можно получать состояние isPressed и т.д.
	void LateUpdate()
	{
		VirtualLateUpdate();
	}

	public override void VirtualDraw ()
	{
		GUI.BeginGroup(viewPort);
		base.VirtualDraw();
		DetectEvents();
		DrawCurrentTexture();
		DrawImageOnElement();
		GUI.EndGroup();
	}
	public override void VirtualLateUpdate ()
	{
		base.VirtualLateUpdate();
		ResetFirstPressed();
	}	

	/// <summary>
	/// методы
	/// </summary>
	//обновляем состояние текстуры по каким либо условиям
	private void DetectEvents()
	{
		// On a state change, the old texture and the new one are kept for the cross-fade, and the
		// fade timer starts.
		state = stateGUIStyle;
		if(lastStateStyle != state)
		{
			previewTexture = my_Style.GetCurrentTexture(lastStateStyle);
			targetTexture = my_Style.GetCurrentTexture(state);
			
			timeStartChangedState = Time.realtimeSinceStartup;
			lastStateStyle = state;
		}
	}
	
	//рисуем в GUI в зависимости от текстуры
	private void DrawCurrentTexture()
	{
		if(useSmoothingChangeState) //для анимации кнопок
		{
			SmoothingChangeState();
		}
		else
		{
			if(my_Style.isAnimationTexture)
				GUI.DrawTextureWithTexCoords(resultRectPixel, my_Style.GetCurrentTexture(state), my_Style.CurrentRect);
			else
				GUI.DrawTexture(resultRectPixel, my_Style.GetCurrentTexture(state));
		}
	}

	private void SmoothingChangeState()
	{
		// Elapsed time and timeStartChangedState both come from realtimeSinceStartup. A
		// timeSmoothingState of 0 gives infinity, so the fade is skipped.
		float mix = (Time.realtimeSinceStartup - timeStartChangedState) / timeSmoothingState;
		if(mix > 1) //если уже закончили переход полностью чтобы не было лишних расчётов
		{
			if(my_Style.isAnimationTexture)
				GUI.DrawTextureWithTexCoords(resultRectPixel, my_Style.GetCurrentTexture(state), my_Style.CurrentRect);
			else
				GUI.DrawTexture(resultRectPixel, my_Style.GetCurrentTexture(state));
		}
		else //Если еще не закончили переход между двумя обекктами - то плавно их смешиваем
		{
			if(my_Style.isAnimationTexture) //точно такой же переход, но без цвета
			{
				// Each layer's alpha is weighted by mix, so the two textures blend. For example,
				// at mix 0.25 the old one draws at 75% of color.a and the new one at 25%.
				GUI.color = new Color(color.r, color.g, color.b, color.a*(1f - mix));
				GUI.DrawTextureWithTexCoords(resultRectPixel, previewTexture, my_Style.CurrentRect);
				
				GUI.color = new Color(color.r, color.g, color.b, color.a*mix);
				GUI.DrawTextureWithTexCoords(resultRectPixel, targetTexture, my_Style.CurrentRect);
			}
			else //рисуем сначала одну текстуру с определённой прозрачностью, затем другую с другой прозрачностью, смешивая их
			{
				GUI.color = new Color(color.r, color.g, color.b, color.a*(1f - mix));
				GUI.DrawTexture(resultRectPixel, previewTexture);
				
				GUI.color = new Color(color.r, color.g, color.b, color.a*mix);
				GUI.DrawTexture(resultRectPixel, targetTexture);
			}
		}
	}
	/// <summary>
	/// Методы и свойства класла
	/// </summary>
	private Texture2D GetCurrentTexture()
	{
		//Чтобы использовался новый текущий стиль - нужно не забыть его изменить через корутину.
		if(state == (int)TypeStateGUIStyle._lock) return my_Style.lockTexture;
		if(state == (int)TypeStateGUIStyle.off) return my_Style.offTexture;
		if(state == (int)TypeStateGUIStyle.normal) return my_Style.normalTexture;
		if(state == (int)TypeStateGUIStyle.active) return my_Style.activeTexture;
		return null;
	}

}
