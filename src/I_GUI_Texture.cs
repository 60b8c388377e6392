/*
 * Draws a texture in the element's rect in one of three ways: as an animated sprite-sheet frame,
 * as a plain scaled texture, or as a tiled texture. Animation frames come from a uvTileX by
 * uvTileY grid, read from the top row down and left to right, with the last countMissingFrame
 * cells left out. They advance at framesPerSecond on game or real time and end by looping,
 * ping-ponging or stopping.
 */
using UnityEngine;
[ExecuteInEditMode]
public class I_GUI_Texture : I_GUI 
{
	public Texture texture;
	public ScaleMode scaleMode;
	
	public bool isAnimationTexture;
	public TypePlayGUIAnimation typePlay;
	
	public int countMissingFrame;
	
	
	public bool useRealTime;
	
	public int nowIndexTile;
	
	bool isCompleteAnimation = false;
	public bool isUvTile;
	public Rect lastRectUV = new Rect();

	public float framesPerSecond = 25;
	public int uvTileX = 1;
	public int uvTileY = 1;
	float lastTimeChangeUVRect = -1;	
	bool isUpDirection = true;
	
	public float sizeUvTile = 1;
	
	float GetCurrentTime()
	{
		if(useRealTime) return Time.realtimeSinceStartup;
		else return Time.time;
	}
	
	public Rect CurrentRectUV 
	{
		
		get 
		{
			if(isAnimationTexture)
			{
		
            	// The getter itself advances the frame. VirtualDraw reads it twice per pass, and
            	// OnGUI runs several events per frame, so only this time check keeps the advance
            	// to once per interval.
            	if(GetCurrentTime() >= lastTimeChangeUVRect + 1/framesPerSecond && !isCompleteAnimation)
            	{
            		lastTimeChangeUVRect = GetCurrentTime();
            		if(isUpDirection)
            		nowIndexTile ++;
            		else nowIndexTile --;
            		
            		// Ping-pong with 4 frames shows 0,1,2,3,3,2,1,0,0,1. Reaching 4 sets the index
            		// back to 3 and turns downward, and reaching -1 sets 0 and turns upward.
            		if(nowIndexTile == rectsAtlas.Length) 
            		{
            			
            			if(typePlay == TypePlayGUIAnimation.loop) nowIndexTile = 0;
            			
            			else if(typePlay == TypePlayGUIAnimation.pingPong) 
            			{
            				nowIndexTile = rectsAtlas.Length - 1;
            				isUpDirection = false;
            			}	        			
            			
            			
            			else if(typePlay == TypePlayGUIAnimation.playOnce){ nowIndexTile = rectsAtlas.Length-1; isCompleteAnimation = true;}
            		}else if(nowIndexTile == -1)
            		{
            			nowIndexTile = 0;
            			isUpDirection = true;
            		}
            	}
            	Vector2 resultSize = new Vector2(rectsAtlas[nowIndexTile].width, rectsAtlas[nowIndexTile].height);
          		Vector2 resultOffset = new Vector2(rectsAtlas[nowIndexTile].x, rectsAtlas[nowIndexTile].y);
            	return new Rect(resultOffset.x, resultOffset.y, resultSize.x, resultSize.y);
            }else
            {
            	return new Rect(0, 0, 1, 1);
            }
        }
    }
    
    //TILE GUI Texture
    
    Rect[] rectsAtlas 
	{
		get 
		{
			// The grid is rebuilt on every access. For a 4x2 grid each cell is 0.25 by 0.5, and
			// i=5 gives column 1, row 1, so x 0.25 and y 0.
			int countTiles = uvTileX * uvTileY - countMissingFrame;
			Rect[] arrRectTile = new Rect[countTiles];
			
			for(int i = 0; i < arrRectTile.Length; i ++)
			{
				arrRectTile[i].width = 1.0f / uvTileX;
            	arrRectTile[i].height = 1.0f / uvTileY;
		    	
            	var col = i % uvTileX;
            	var row = i / uvTileX;
            	
            	arrRectTile[i].x = col * arrRectTile[i].width;
            	arrRectTile[i].y = 1.0f - row * arrRectTile[i].height - arrRectTile[i].height;
			}
			
			return arrRectTile;
        }
		set 
		{
		}
	}
	
	#region MonoBehaviourMeth
	void OnEnable ()
	{
		VirtualOnEnable ();
	}
	void OnDisable ()
	{
		VirtualOnDisable ();
	}
	void Awake()
	{
		VirtualAwake();
	}
	void OnGUI ()
	{		
		VirtualDraw ();
	}
	void Update ()
	{
		VirtualUpdate();
	}	
	void LateUpdate ()
	{
		VirtualLateUpdate();
	}
	#endregion
	protected override void VirtualOnEnable ()
	{
		base.VirtualOnEnable ();
	}
	protected override void VirtualOnDisable ()
	{
		base.VirtualOnDisable ();
	}
	public override void VirtualAwake ()
	{
		base.VirtualAwake ();
	}
	public override void VirtualDraw ()
	{
		lastRectUV = CurrentRectUV;
		
		BeginGroup();
		base.VirtualDraw ();
		if(this.texture != null)
		{
			if(isAnimationTexture)
			{
				GUI.DrawTextureWithTexCoords(resultRectPixel, texture, CurrentRectUV);
			}else if(!isUvTile)
			{
				GUI.DrawTexture(resultRectPixel, texture, scaleMode);
			}
			
			else
			{
				Vector2 calculateFactorAspect = new Vector2();
				// The longer side gets the larger UV span. A 200x100 pixel rect with sizeUvTile 1
				// gives the UV rect (0,0,2,1), which is also kept in lastRectUV.
				if(resultSizePixel.y > resultSizePixel.x)
				{
					calculateFactorAspect = new Vector2(1, resultSizePixel.y / resultSizePixel.x);
				}else
				{
					calculateFactorAspect = new Vector2(resultSizePixel.x / resultSizePixel.y, 1);
				}
				
				Rect resultRect = lastRectUV = new Rect(0, 0, calculateFactorAspect.x * sizeUvTile, calculateFactorAspect.y * sizeUvTile);
				
				GUI.DrawTextureWithTexCoords(resultRectPixel, texture, resultRect);
			}
		}
		EndGroup();
	}
	public override void VirtualUpdate ()
	{
		base.VirtualUpdate ();
	}
	public override void VirtualLateUpdate ()
	{
		base.VirtualLateUpdate ();
	}
}
