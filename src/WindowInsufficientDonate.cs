using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Window shown over the shop when the donate money is not enough for a game item. It offers the
/// two ways to get donate money (the paid packs on the shop's tab 0 and the free ones on tab 2)
/// and answers through the callback: true when a way was chosen, false on cancel.
/// </summary>
public class WindowInsufficientDonate : MonoBehaviour
{
    public static WindowInsufficientDonate i
    {
        get
        {
            if (thisComponent == null)
            {
                thisComponent = FindObjectOfType<WindowInsufficientDonate>();
            }
            return thisComponent;
        }
        set
        {
            thisComponent = value;
        }
    }
    public static WindowInsufficientDonate thisComponent = null;

    [SerializeField]
    private I_GUI_Button buttonMoveToPay;
    [SerializeField]
    private I_GUI_Button buttonMoveToFreeDonate;
    [SerializeField]
    private I_GUI_Button buttonCancel;

    Action<bool> onResult;

    private void OnEnable()
    {
        buttonMoveToPay.E_Click += buttonMoveToPay_E_Click;
        buttonMoveToFreeDonate.E_Click += buttonMoveToFreeDonate_E_Click;
        buttonCancel.E_Click += buttonCancel_E_Click;
    }

    private void OnDisable()
    {
        buttonMoveToPay.E_Click -= buttonMoveToPay_E_Click;
        buttonMoveToFreeDonate.E_Click -= buttonMoveToFreeDonate_E_Click;
        buttonCancel.E_Click -= buttonCancel_E_Click;
    }

    public void Show(Action<bool> onResult)
    {
        this.onResult = onResult;
        I_GUI.SetEnableInChildren(gameObject, true);
        I_GUI_Animation.PlayAnimateInChildren(gameObject, true);
    }

    private void buttonMoveToPay_E_Click()
    {
        Shop2.i.toolBar.SetActiveElement(0);
        Answer(true);
    }

    private void buttonMoveToFreeDonate_E_Click()
    {
        Shop2.i.toolBar.SetActiveElement(2);
        Answer(true);
    }

    private void buttonCancel_E_Click()
    {
        Answer(false);
    }

    void Answer(bool result)
    {
        StartCoroutine(ProgrammHide());
        if (onResult != null) onResult(result);
    }

    /// <summary>
    /// Waits in real time, since the shop runs paused.
    /// </summary>
    IEnumerator ProgrammHide()
    {
        I_GUI_Animation.PlayAnimateInChildren(gameObject, false);
        yield return StartCoroutine(I_GUI_Animation.WaintEndGroupAnimation(gameObject));
        I_GUI.SetEnableInChildren(gameObject, false);
    }
}
