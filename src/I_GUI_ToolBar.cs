/*
 * Makes togglesCase act as a radio group. Each Update finds the first toggle whose isToggleState
 * differs from last frame's snapshot in previewTogglesState. It then switches the others off,
 * forces that one on and raises OnElementSelected with its index.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]	
public class I_GUI_ToolBar : I_GUI_Group 
{
	public event Action<int> OnElementSelected;
	public I_GUI_Toggle[] togglesCase;
	public int nowActiveElement;
	int previewActiveElement = 0;
	bool[] previewTogglesState;
	public bool useSelectOnStart;
	#region MonoBehaviour
	void OnEnable ()
	{
		VirtualOnEnable ();
	}
	void OnDisable ()
	{		
		VirtualOnDisable ();
	}
	void Awake ()
	{
		VirtualAwake ();
	}
	void Update ()
	{		
		VirtualUpdate ();
	}
	void LateUpdate ()
	{
		VirtualLateUpdate ();
	}
	#endregion
	protected override void VirtualOnEnable()
	{
		base.VirtualOnEnable();
	}
	protected override void VirtualOnDisable()
	{
		base.VirtualOnDisable();
	}
	public override void VirtualAwake ()
	{
		base.VirtualAwake ();
		// With useSelectOnStart, previewActiveElement is still 0 here, so element 0 is selected
		// and the event is raised.
		if(useSelectOnStart == false)
		{
			ResetSelections();
		}else
		{
			nowActiveElement = previewActiveElement;
			SavePreviewToogleState();
			Select();
		}
	}
	public override void VirtualUpdate ()
	{
		nowActiveElement = CompareToggleStates();
		
		// The second test catches a click that switched the active toggle off. Its state differs
		// from the snapshot, so Select turns it back on and raises the event again.
		if(nowActiveElement != previewActiveElement || togglesCase[nowActiveElement].isToggleState != previewTogglesState[nowActiveElement])
		{
			OffOtherToggles(nowActiveElement);
			Select();
		}
		base.VirtualUpdate ();
		
		
		
		SavePreviewToogleState();
		
		
		previewActiveElement = nowActiveElement;
	}

	
	private void Select()
	{
		togglesCase[nowActiveElement].isToggleState = true;

		if(OnElementSelected != null)OnElementSelected(nowActiveElement);
	}
	public void ResetSelections()
	{
		foreach(I_GUI_Toggle current in togglesCase) current.isToggleState = false;
		SavePreviewToogleState(); 
		nowActiveElement = previewActiveElement;		
	}
	
	void SavePreviewToogleState()
	{
		previewTogglesState = new bool[togglesCase.Length];
		for(int i = 0; i < togglesCase.Length; i ++) previewTogglesState[i] = togglesCase[i].isToggleState;
	}
	
	
	void OffOtherToggles(int indexActiveToggle)
	{
		for(int i = 0; i < togglesCase.Length; i ++)if(i != indexActiveToggle) togglesCase[i].isToggleState = false;
		SavePreviewToogleState();
	}
	
	int CompareToggleStates()
	{
		for(int i = 0; i < togglesCase.Length; i ++)
		{
			if(togglesCase[i].isToggleState != previewTogglesState[i])
				return i;
		}
		return nowActiveElement;
	}
	
	
	/// <summary>
	/// This only sets the toggle; the next VirtualUpdate sees the change, clears the others and
	/// raises the event.
	/// </summary>
	public void SetActiveElement(int indexTarget)
	{
		togglesCase[indexTarget].isToggleState = true;
	}
	
}
