/*
 * Lays out an immediate-mode GUI element in pixels from a rect given in percent, placed relative
 * to the screen, to a parent element's computed rect, or centered on its own transform as seen by
 * the main camera. ReCalculate turns rect, pivot and area into resultRectPixel and stores the
 * inputs it used. Each LateUpdate, isWasChanged compares those stored inputs and on any difference
 * raises E_ChangeSetting and then E_ChangeSettingChildrens. A child subscribes to its parent's
 * children event, so one recalculation cascades from parent to children to grandchildren.
 */
using UnityEngine;
using System;
using System.Collections.Generic;



/* ****************************************************************************
************** GUI INFORMATION:***********************************************
*******************************************************************************
** Script make new canvas system for GUI Unity
** help in:
** -- parenting the element(GUI<%>), 
**      You moving parent(GUI<%>) => and all children set all params 
** -- autoScaling when change resolution screen by coefficient
** -- pivotPosition when PIVOT = topCenter it replace of element to top center of area 
**      
**  Use cases: 
**      If you need build UI for arena TD game you now most of all that the toolbar(Interface<Up>)
**      need be should be on the top, and all interface on the botton, if you use android code will 
**      be a crazy, with my code you link all element of Interface<bot> to Interface<Up>, which you drag for bottom
**      or top
*******************************************************************************
*******************************************************************************
******************************************************************************/



public class I_GUI : MonoBehaviour {
    /// <summary>
    /// script use two parts:
    /// 1, update() -> manualy
    /// 2, LateUpdate() -> child objects can change somethings
    /// </summary>


	public Rect rect = new Rect(0,0,10,10);
	/// <summary>
	/// Chooses which corner, edge midpoint or center of the area anchors the element; the element's
	/// own matching point is placed on that anchor.
	/// </summary>
	public TypePivot typePivot;

	/*public args */
	public bool isRect_in3D = false;
	/// <summary>
	/// When set, ReCalculate copies the whole area rect, screen or parent, and ignores rect, pivot
	/// and 3D placement.
	/// </summary>
	public bool isSizeFullScreen = false;
	public float rotateAngle = 0;
	public I_GUI parent;
	/// <summary>
	/// Set once from parent != null in VirtualAwake; area, viewport, clipping and event wiring read
	/// this flag rather than parent, so a later parent assignment changes none of them.
	/// </summary>
	bool isConstaintParent;
	/// <summary>
	/// With a parent, BeginGroup clips drawing to the parent's rect and replaceFromParentPixel
	/// omits the area origin, which GUI.BeginGroup already applies.
	/// </summary>
	public bool isCutViewPortFromParent = false;
	/// <summary>
	/// With a parent, its resultRectPixel becomes the area that percentages, pivots and full-size
	/// mode refer to; otherwise the screen is.
	/// </summary>
	public bool isGetParentViewPort = true;
	public bool _isShowDebugBox = false;
	
	public Color color = Color.white;
	public int depth = 1;

	I_GUI_Animation guiAnimation;
	public I_GUI_Animation GuiAnimation
	{
		get{
            if (guiAnimation != null)
                return guiAnimation;
            else
                if (GetComponent<I_GUI_Animation>())
                {
                    guiAnimation = GetComponent<I_GUI_Animation>();
                    return GetComponent<I_GUI_Animation>();
                } 
			return null ;
		}	
	}

	/// <summary>
	/// last result replasing rect
	/// </summary>
	public Rect resultRectPixel;
	
	[SerializeField]
	bool isStretchToFill = false;// stretch 16:8 to maximum square
	/// <summary>
	/// base size soruce <-viewPort-> stretcFill or 1:1 
	/// </summary>
	public Vector2 baseSize
	{
        // Percent units scale against this: with stretch, the area's width and height separately;
        // otherwise the shorter side, so on 1920x1080 10% is 108 pixels both ways.
        get
        {
            if (isStretchToFill)
                return new Vector2(rectAreaPixel.width, rectAreaPixel.height);
            else
            {
                float minSide = Mathf.Min(rectAreaPixel.width, rectAreaPixel.height);
                return new Vector2(minSide, minSide);
            }
        }
	}
	/// <summary>
	/// restriction element - > screem. if you disable isCutViewPortFromParent work with all screen
	/// </summary>
	protected Rect viewPort
	{
		get{
			if(isConstaintParent && isCutViewPortFromParent)
				return parent.resultRectPixel;
			return currentScreen;
		}
	}
	
	
	
	/// <summary>
	/// is Optimaze - set myEnable insted default enable
	/// </summary>
	static public bool isOptimaze;
	public bool myEnable = true;
	/// <summary>
	/// In play mode with the static isOptimaze on, both accessors use only myEnable and leave the
	/// component's enabled flag untouched; otherwise they use enabled.
	/// </summary>
	public bool currentEnable{
		set{
			if(isOptimaze && Application.isPlaying)
			    myEnable = value;
			else
			    this.enabled = value;
		}
		get{
			if(isOptimaze && Application.isPlaying){
			   return myEnable;
			}
			return this.enabled;
			
		}
	}

	//------------------------------------------------------
	// Unity Event
	//------------------------------------------------------
	
	void OnEnable()
	{
        VirtualOnEnable();
	}
    void OnDisable()
	{
        VirtualOnDisable();
	}
	void Awake()
	{
        VirtualAwake();
		if(cam == null)
			cam = Camera.main;
	}
	void Start()
	{
		cam = Camera.main;
	}
	[ContextMenu("dd")]
	protected void SetMainCamera()
	{
	    cam = Camera.main;
	}
	void Update()
	{
		VirtualUpdate();
	}
	void LateUpdate()
	{
        VirtualLateUpdate();    
	}	
	void OnGUI()
	{
	    VirtualDraw();
	}
	//------------------------------------------------------
    // Virtual Unity Event
	//------------------------------------------------------
	protected virtual void VirtualOnEnable()
	{
		cam = Camera.main;
		E_ChangeSetting += ReCalculate;
		// A child only listens to its parent's children event, so its first layout waits for the
		// parent's next CallEventChange; a root element lays itself out at once.
		if(isConstaintParent){
			parent.E_ChangeSettingChildrens += CallEventChange;
		}else{
			ReCalculate();
		}
	}
	protected virtual void VirtualOnDisable()
	{
		E_ChangeSetting -= ReCalculate;
		if(isConstaintParent){
			parent.E_ChangeSettingChildrens -= CallEventChange;
		}
	}
	public virtual void VirtualAwake()
	{
	    cam = Camera.main;
		isConstaintParent = parent!=null;
		
	}
	
    // test
    public bool onDebug = false;
    public Rect tetstRect;
    public Vector2 testresult_pos;
    public Vector2 test_replaceForPivotPixel, test_replaceForRectPixel, test_replaceFromParentPixel;


	public virtual void VirtualUpdate(){

	   tetstRect = currentScreen;
       test_replaceForPivotPixel = replaceForPivotPixel;
       test_replaceForRectPixel = replaceForRectPixel;
       test_replaceFromParentPixel = replaceFromParentPixel;
	}
	
	public virtual void VirtualLateUpdate(){
		// Polling in LateUpdate catches rect or pivot edits made during Update in the same frame;
		// a change raises both events, so children are refreshed too.
		if(isWasChanged)
			CallEventChange();
	}
	
	public virtual void VirtualDraw(){
		GUI.depth = depth;
		GUI.color = color;
		if(_isShowDebugBox)
			GUI.Box(resultRectPixel, string.Empty);
	}

    Rect previewRect = new Rect();
	Vector2 previewScreenSize ;
	TypePivot previewTypePivot;
	Vector3 previewCamPosition;
	Quaternion previewCamRotation;
	Vector3 previewMyPosition;
	public bool isWasChanged{	get{
			// Compares current inputs with the values ReCalculate stored. Fields such as
			// isSizeFullScreen or rotateAngle are not compared, so changing only those triggers no
			// recalculation; parent changes arrive through the event instead.
			if(isRect_in3D && cam.transform.position != previewCamPosition ||
			   isRect_in3D && cam.transform.rotation != previewCamRotation ||
               isRect_in3D && transform.position != previewMyPosition)
				return true;
						
			if(currentScreen.width != previewScreenSize.x ||
			   currentScreen.height != previewScreenSize.y ||
			   previewRect.x != rect.x ||
               previewRect.y != rect.y ||
               previewRect.width != rect.width ||
               previewRect.height != rect.height)
				return true;
			
			if(previewTypePivot != typePivot)
                return true;

			return false;
		} 
	}
	
	//------------------------------------------------------
	// Event controlls
	//------------------------------------------------------
	public event DELEGATE_void E_ChangeSetting;
	public event DELEGATE_void E_ChangeSettingChildrens; 
	/// <summary>
	/// Own ReCalculate handlers run first, so resultRectPixel is current before children,
	/// subscribed to E_ChangeSettingChildrens, read it as their area.
	/// </summary>
	protected void CallEventChange(){
		if(E_ChangeSetting != null)
			E_ChangeSetting();
		 
		if(E_ChangeSettingChildrens != null)
			E_ChangeSettingChildrens();
	}
	private void CallEventChangeChildrens(){
	}
	
	
	//------------------------------------------------------
	// Region Operation with  recalculate
	//------------------------------------------------------
	
	protected void BeginGroup(){
		// Subclass drawing goes between this and EndGroup in the same OnGUI pass; EndGroup closes
		// the same group and applies the opposite rotation.
		if(isConstaintParent && isCutViewPortFromParent){
			GUI.BeginGroup(viewPort);
		}
		if(rotateAngle!=0){
			GUIUtility.RotateAroundPivot(rotateAngle, resultRectPixel.center);
		}
	}
	protected void EndGroup(){
		if(isConstaintParent && isCutViewPortFromParent){
			GUI.EndGroup();
		}
		if(rotateAngle!=0){
			GUIUtility.RotateAroundPivot(-rotateAngle, resultRectPixel.center);	
		}
	}

	
	/// <summary>
	/// Shared by all elements and reset to Camera.main in Awake, Start and OnEnable; 3D placement
	/// and isWasChanged need it.
	/// </summary>
	public static Camera cam = null;
	[ContextMenu("ReCalculate")]
	protected virtual void ReCalculate ()
	{
		
		// The inputs are stored before any branch runs, so isWasChanged reports no change next
		// frame whichever mode computes the result.
		previewTypePivot = typePivot;
		previewRect = new Rect(rect.x, rect.y,rect.width, rect.height);
		previewScreenSize.x = currentScreen.width;
		previewScreenSize.y = currentScreen.height;
		if(isRect_in3D){
			previewCamPosition =cam.transform.position;
			previewCamRotation = cam.transform.rotation;
			previewMyPosition = transform.position;
		}
		if(isSizeFullScreen){
			resultRectPixel = rectAreaPixel;
		}else if(isRect_in3D){
			// Overwrites depth with 100 on every 3D recalculation, replacing any inspector value.
			depth = 100;

			Vector3 screenPoint = cam.WorldToScreenPoint ( transform.position );
			Vector2 topLeft = new Vector2(0, 0);
			
			// WorldToScreenPoint measures y from the bottom, so y goes through DigMetods.Upend
			// with the screen height; half the size is then subtracted to center the element.
			topLeft.x  = screenPoint.x - resultSizePixel.x / 2;
			topLeft.y = DigMetods.Upend(screenPoint.y, Screen.height) - resultSizePixel.y / 2;
            resultRectPixel = new Rect(topLeft.x, topLeft.y , resultSizePixel.x, resultSizePixel.y);
		}else{
            // Percent position scaled by baseSize: rect.x 50 on a 1920x1080 screen without stretch
            // gives 0.5 * 1080 = 540 pixels.
            testresult_pos = new Vector2(rect.x / 100f * baseSize.x, rect.y / 100f * baseSize.y);

			Vector2 newRectPos = testresult_pos;
			
			// Example middleCenter on 1920x1080 with rect (0, 0, 20, 20): size 216x216, anchor
			// (960, 540), own offset (-108, -108), origin (0, 0), position (852, 432).
			newRectPos += replaceForPivotPixel;
			newRectPos += replaceForRectPixel;
			newRectPos += replaceFromParentPixel;

            resultRectPixel = new Rect(newRectPos.x,
                      newRectPos.y,
                      resultSizePixel.x,
                      resultSizePixel.y);
		}
	}
	
	//------------------------------------------------------
	// Region get pixels
	//------------------------------------------------------
	
	public Vector2 resultSizePixel{
		get{
			return new Vector2(rect.width /100f *baseSize.x, rect.height /100f *baseSize.y);
		}
		
		private set{}
	}
	public Vector2 resultPositionPixel{
		get{
			return new Vector2(resultRectPixel.x , resultRectPixel.y );
		}
	}

    public Rect rectAreaPixel{
		get{
			// This is the parent's last resultRectPixel, only as current as the parent's latest
			// ReCalculate; children recalculate after it through the event chain.
			if(isConstaintParent && isGetParentViewPort)
				return parent.resultRectPixel;
			return currentScreen;
		}
	}
	
	public Rect resultRectPercent{
		get{
			return new Rect(DigMetods.NumberToPercent(resultRectPixel.x, baseSize.x),
                            DigMetods.NumberToPercent(resultRectPixel.y, baseSize.y), 
                            DigMetods.NumberToPercent(resultRectPixel.width, baseSize.x),
                            DigMetods.NumberToPercent(resultRectPixel.height, baseSize.y));
		}
	}
	
	public static Rect currentScreen{
		get{
			return new Rect(0, 0, Screen.width, Screen.height);
		}
	}
	public Rect currentRectElement {
		get{
			return new Rect( resultRectPixel.x + viewPort.x,
			                resultRectPixel.y + viewPort.y,
			                resultSizePixel.x,
			                resultSizePixel.y);
		}
	}
	//------------------------------------------------------
	// Region Position calculator
	//------------------------------------------------------
	
	public Vector2 replaceForPivotPixel {// side source, pivot in side
		get{
			Vector2 position = new Vector2();
			if(typePivot == TypePivot.topLeft){
				position = Vector2.zero;
			}else if(typePivot == TypePivot.topCenter){
				// Anchor point inside the area; middleCenter on 1920x1080 is (960, 540). free and
				// unknown pivots use the area origin, which replaceFromParentPixel adds.
				position = new Vector2( rectAreaPixel.width/2 , 0);
			}else if(typePivot == TypePivot.topRight){
                position += new Vector2(rectAreaPixel.width, 0);
			}else if(typePivot == TypePivot.middleLeft){
                position += new Vector2(0, rectAreaPixel.height/2);
			}else if(typePivot == TypePivot.middleCenter){
                position += new Vector2(rectAreaPixel.width / 2, rectAreaPixel.height / 2);
			}else if(typePivot == TypePivot.middleRight){
                position += new Vector2(rectAreaPixel.width, rectAreaPixel.height / 2);
			}else if(typePivot == TypePivot.bottomLeft){
                position += new Vector2(0, rectAreaPixel.height);
			}else if(typePivot == TypePivot.bottomCenter){
                position += new Vector2(rectAreaPixel.width / 2, rectAreaPixel.height);
			}else if(typePivot == TypePivot.bottomRight){
                position += new Vector2(rectAreaPixel.width, rectAreaPixel.height);
			}else if(typePivot == TypePivot.free){
                position = Vector2.zero;
			}else{
                position = Vector2.zero;
			}
			return position;
		}
		private set{}
	}
	public Vector2 replaceForRectPixel {
		// Shifts back by the element's own pivot point so that point lands on the anchor;
		// bottomRight with size 216x216 gives (-216, -216).
		get{
			Vector2 position = new Vector2();
			if(typePivot == TypePivot.topLeft){
				position = Vector2.zero;
			}else if(typePivot == TypePivot.topCenter){
				position = new Vector2(-resultSizePixel.x / 2, 0);
			}else if(typePivot == TypePivot.topRight){
				position = new Vector2(-resultSizePixel.x, 0);	
			}else if(typePivot == TypePivot.middleLeft){
				position = new Vector2(0, -resultSizePixel.y /2);
			}else if(typePivot == TypePivot.middleCenter){
				position = new Vector2(-resultSizePixel.x/2 , -resultSizePixel.y /2);
			}else if(typePivot == TypePivot.middleRight){
				position = new Vector2(-resultSizePixel.x, -resultSizePixel.y /2);
			}else if(typePivot == TypePivot.bottomLeft){
				position = new Vector2(0, -resultSizePixel.y);
			}else if(typePivot == TypePivot.bottomCenter){
				position = new Vector2(-resultSizePixel.x / 2 , -resultSizePixel.y );
			}else if(typePivot == TypePivot.bottomRight){
				position = new Vector2(-resultSizePixel.x , -resultSizePixel.y );
			}else if(typePivot == TypePivot.free){
				position = new Vector2(0, 0);	
			}else{
                position = new Vector2(0, 0);
			} 
			return position;
		}
		private set{}
	}
	public Vector2 replaceFromParentPixel {
		get{
			
			// Adds the area origin so a child sits inside its parent's rect; when clipping,
			// GUI.BeginGroup supplies that origin instead. Without a parent this is zero.
			if(!isCutViewPortFromParent)
				return new  Vector2(rectAreaPixel.x - currentScreen.x, rectAreaPixel.y - currentScreen.y);
			
			return new Vector2();
		}
		private set{}
	}
	/// <summary>
	/// Setters only change rect; isWasChanged notices in the next LateUpdate, which recalculates
	/// this element and its children.
	/// </summary>
	public void SetSize ( Vector2 newSize )
	{
		rect = new Rect(rect.x, rect.y, newSize.x, newSize.y);
	}
	public void SetSize ( float width, float height)
	{
		rect = new Rect(rect.x, rect.y, width, height);
	}
	public void SetPosition ( Vector2 newPos )
	{
		rect = new Rect(newPos.x, newPos.y, rect.width, rect.height);
	}
	public void SetPosition ( float posX, float posY)
	{
		rect = new Rect(posX, posY, rect.width, rect.height);
	}
	/// <summary>
	/// Converts pixels to percent of baseSize, reversing only the first position step in
	/// ReCalculate; pivot and parent offsets still apply on top.
	/// </summary>
	public void SetPositionPixel(Vector2 newPos)
	{
		rect = new Rect(DigMetods.NumberToPercent(newPos.x, baseSize.x), DigMetods.NumberToPercent(newPos.y, baseSize.y), rect.width, rect.height);
	}
	public void SetPositionPixel( float posX, float posY)
	{
		rect = new Rect(DigMetods.NumberToPercent(posX, baseSize.x), DigMetods.NumberToPercent(posY, baseSize.y), rect.width, rect.height);;
	}
	public void SetRect (Rect newRect){
		rect = newRect;
	}
	
	//------------------------------------------------------
	// region finders
	//------------------------------------------------------
	
	
	protected I_GUI[] GetParents(){
		// Returns the chain nearest first, or null rather than an empty array without a parent;
		// the walk stops only at an element whose parent is null.
		if(!isConstaintParent)
			return null;
		List<I_GUI> pars = new List<I_GUI>();
		pars.Add(parent);
		while(pars[pars.Count-1].parent != null){
			pars.Add(pars[pars.Count-1].parent);
		}
		return pars.ToArray();
	}
	
	//------------------------------------------------------
	// Spefial finders
	//------------------------------------------------------
	
	public static void SetEnableInChildren (GameObject parent, bool newState)
	{
		try{
			// GetComponentsInChildren includes the object itself and by default skips inactive
			// children; currentEnable is used so isOptimaze applies. Exceptions are logged as
			// warnings.
			I_GUI[] guis = parent.GetComponentsInChildren<I_GUI>();
			foreach(I_GUI gui in guis){
				gui.currentEnable = newState;
			}
			if(guis.Length == 0)
				Debug.Log("error not find component");
		}catch(Exception e)
		{
			Debug.LogWarning(e.Message);
		}
	}
	[ContextMenu("OnAllGUI")]
	public void OnGUI_in_Childrens()	{
		SetEnableInChildren(this.gameObject, true);
	}
	[ContextMenu("OffAllGUI")]
	public void OffGUI_in_Childrens()	{
		SetEnableInChildren(this.gameObject, false);
	}

	void MyDebug ( object mes )
	{
		if(onDebug)
			Debug.Log(mes);
	}
}
