/*
 * Lays out a list of I_GUI elements in a row or a column. Each element is placed after the
 * previous one with spaceBeetwen between them, starting at the group's resultRectPercent position,
 * and the group can be resized to fit. With isRealTimeFormationGroup set, positions are recomputed
 * every Update. Otherwise they are recomputed through E_ChangeGroupVarables, which LateUpdate
 * raises when typeGroup or spaceBeetwen differ from the values stored at the last layout.
 * ExecuteInEditMode makes this run in the editor as well. The group can also copy its realtime
 * flag to nested groups, parent its elements under its transform, and start show or hide
 * animations on them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode]
public class I_GUI_Group : I_GUI
{
	public enum TypeGroup
	{
		horizontal,
		vertical
	}

	public event DELEGATE_void E_ChangeGroupVarables;
	public TypeGroup typeGroup;
	public List<I_GUI> elements = new List<I_GUI>();
	TypeGroup previewTypeGroup;
	public bool isAvtoSize = true;
	public bool isRealTimeFormationGroup = true;
	public float spaceBeetwen = 1;
	float previewSpaceBeetwen;

	/// <summary>
	/// Sums element lengths along the layout axis with one gap between each pair, and takes the
	/// largest extent across the axis. Horizontal example with widths 10 and 20, heights 5 and 8,
	/// and space 1: the length is 10+1+20+1-1 = 31, so the result is (31, 8).
	/// </summary>
	public Vector2 sizeGroupPercent {get{
			float lengthSize = 0; // длинна (перпендикулярно выравниванию группы)
			float[] maxWidthsElements = new float[elements.Count]; // ширина (вдоль выравнивания группы)
			if (typeGroup == TypeGroup.horizontal) 
				for (int i=0; i<elements.Count; i++)
				{
					lengthSize += elements[i].rect.width + spaceBeetwen;
					if (i == elements.Count-1) lengthSize -= spaceBeetwen;
					maxWidthsElements[i] = elements[i].rect.height;
				}
			else 
				for (int i=0; i<elements.Count; i++)
				{
					lengthSize += elements[i].rect.height + spaceBeetwen;
					if (i == elements.Count-1) lengthSize -= spaceBeetwen;
					maxWidthsElements[i] = elements[i].rect.width;
				}
			if (typeGroup == TypeGroup.horizontal) 
				return new Vector2(lengthSize,Mathf.Max(maxWidthsElements));
			return new Vector2(Mathf.Max(maxWidthsElements),lengthSize);
		}}
	
	// midle methods
	#region midle methods
	protected override void VirtualOnEnable ()
	{
		base.VirtualOnEnable ();
		// Paired with the removal in VirtualOnDisable, so toggling the component leaves exactly
		// one subscription; the layout also runs right away on enable.
		E_ChangeGroupVarables += CalculatePositionTargets;
		CalculatePositionTargets ();
	}
	protected override void VirtualOnDisable ()
	{
		base.VirtualOnDisable ();
		E_ChangeGroupVarables -= CalculatePositionTargets;
	}
	void OnEnable () {VirtualOnEnable ();}
	void OnDisable () {VirtualOnDisable ();}
	public override void VirtualAwake ()
	{
		base.VirtualAwake ();
		// Copies the realtime flag to direct elements that are groups. This happens only in Awake,
		// so later changes to the flag are not passed down.
		for (int i=0; i<elements.Count; i++)
			if (elements[i].GetComponent<I_GUI_Group>())
				elements[i].GetComponent<I_GUI_Group>().isRealTimeFormationGroup = isRealTimeFormationGroup;
		if (isAvtoSize)SetSize(sizeGroupPercent);
	}
	void Awake () {VirtualAwake ();}
	public override void VirtualUpdate ()
	{
		base.VirtualUpdate ();
		if (isRealTimeFormationGroup) CalculatePositionTargets ();
		if (isAvtoSize)SetSize(sizeGroupPercent);
	}
	void Update () {VirtualUpdate ();}
	public override void VirtualLateUpdate ()
	{
		base.VirtualLateUpdate ();
		// Only a difference from the values stored by CalculatePositionTargets raises the event.
		// That method stores the current values, so each change triggers one relayout.
		if (typeGroup != previewTypeGroup || spaceBeetwen != previewSpaceBeetwen)
			if (E_ChangeGroupVarables != null)
				E_ChangeGroupVarables();
	}
	void LateUpdate () {VirtualLateUpdate ();}
	#endregion

	/// <summary>
	/// Keeps a running offset along the axis. Vertical example with the group at y 10, heights 5
	/// and 7, and space 1: the first element goes to y 10 and the second to y 16.
	/// </summary>
	void CalculatePositionTargets ()
	{
		previewSpaceBeetwen = spaceBeetwen;
		previewTypeGroup = typeGroup;
		float nowSizeAtBorder = 0f;
		for (int i=0; i<elements.Count; i++)
		{
			if (typeGroup == TypeGroup.horizontal)
			{
				elements[i].SetPosition(resultRectPercent.x + nowSizeAtBorder,resultRectPercent.y);
				nowSizeAtBorder += elements[i].rect.width + spaceBeetwen;
			}
			else
			{
				elements[i].SetPosition(resultRectPercent.x,resultRectPercent.y + nowSizeAtBorder);
				nowSizeAtBorder += elements[i].rect.height + spaceBeetwen;
			}
		}
	}

	public void BuildHierarhy ()
	{
		// Reparents each element under the group's transform.
		for (int i=0; i<elements.Count; i++)
			elements[i].transform.parent = transform;
	}

	[ContextMenu ("GetElementsInChildren")]
	void GetElementsInChildren ()
	{
		// GetComponentsInChildren searches all depths and includes this object's own component,
		// which is why the group removes itself afterward.
		elements.Clear ();
		elements.AddRange(GetComponentsInChildren<I_GUI>());
		elements.Remove(this);
	}

	/// <summary>
	/// Starts every element's animation in the same frame; elements without a GuiAnimation are
	/// logged and skipped.
	/// </summary>
	public void PlayAnimation (bool isShowAnim)
	{
		for (int i=0; i<elements.Count; i++)
			if (elements[i].GuiAnimation)
			{
				if (isShowAnim) elements[i].GuiAnimation.PlayAnimateShow();
				else elements[i].GuiAnimation.PlayAnimateHide();
			}
			else
				Debug.LogWarning("missing GuiAnimation on component");
	}
	
	/// <summary>
	/// Starts each element's animation and waits on WaintEndAnimation before moving to the next; an
	/// element without an animation costs one frame.
	/// </summary>
	IEnumerator PlayAnimationAlternately (bool isShowAnim)
	{
		for (int i=0; i<elements.Count; i++)
			if (elements[i].GuiAnimation)
			{
				if (isShowAnim)
				{
					elements[i].GuiAnimation.PlayAnimateShow();
					yield return StartCoroutine(elements[i].GuiAnimation.WaintEndAnimation());
				}
				else 
				{
					elements[i].GuiAnimation.PlayAnimateHide();
					yield return StartCoroutine(elements[i].GuiAnimation.WaintEndAnimation());
				}
			}
			else
			{
				Debug.LogWarning("missing GuiAnimation on component");
				yield return null;
			}
	}
}
