/*
 * Shows and hides a notification panel by playing its children's GUI animations in coroutines and
 * raising completion events once the group animation time has passed. Clicking the button hides
 * the panel, replays the main menu's show animation and raises E_CompleteWork.
 */
using UnityEngine;
using System.Collections;

public class WindowNotification : MonoBehaviour
{
    [SerializeField]
    private I_GUI_Text title;
    [SerializeField]
    private I_GUI_Text description;
    [SerializeField]
    private I_GUI_Button button;

    public event System.Action
        E_CompleteWork,
        E_CompleteHide,
        E_CompleteShow;

    private void OnEnable()
    {
        button.E_Click += button_E_Click;
    }

    private void OnDisable()
    {
        button.E_Click -= button_E_Click;
    }

    private void button_E_Click()
    {
        Hide();
        MainMenu.i.PlayAnimateShow();
        if (E_CompleteWork != null) E_CompleteWork();
    }

    [ContextMenu("show")]
    public void Show()
    {
        StartCoroutine(ProgrammShow());
    }

    public void Hide()
    {
        StartCoroutine(ProgrammHide());
    }

    IEnumerator ProgrammHide()
    {
        I_GUI_Animation.PlayAnimateInChildren(gameObject, false);
        yield return new WaitForSeconds(I_GUI_Animation.TimeGroupAnimation(gameObject));
        // Children are disabled only after the hide animation time has passed, so the animation
        // stays visible while it plays.
        I_GUI.SetEnableInChildren(gameObject, false);

        if (E_CompleteHide != null) E_CompleteHide();
    }

    IEnumerator ProgrammShow()
    {
        // Children are enabled before the show animation starts, so it has visible objects to
        // animate.
        I_GUI.SetEnableInChildren(gameObject, true);
        I_GUI_Animation.PlayAnimateInChildren(gameObject, true);
        yield return new WaitForSeconds(I_GUI_Animation.TimeGroupAnimation(gameObject));

        if (E_CompleteShow != null) E_CompleteShow();
    }
}
