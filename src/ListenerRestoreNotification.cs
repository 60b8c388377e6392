/*
 * While enabled, listens for the IAB manager's purchase event and answers each purchase by hiding
 * the main menu and showing the notification window.
 */
using UnityEngine;

public class ListenerRestoreNotification : MonoBehaviour
{
    [SerializeField]
    private WindowNotification window;

    [SerializeField]
    private MyIABManager iabManager;

    private void OnEnable()
    {
        iabManager.OnPurchasedItem += i_OnPurchasedItem;
    }

    private void OnDisable()
    {
        iabManager.OnPurchasedItem -= i_OnPurchasedItem;
    }

    /// <summary>
    /// Runs the purchase reaction from the inspector context menu with an empty string, which the
    /// handler ignores.
    /// </summary>
    [ContextMenu("i_OnPurchasedItem")]
    void TestPurchasedItem()
    {
        i_OnPurchasedItem(string.Empty);
    }
    private void i_OnPurchasedItem(string obj)
    {
        MainMenu.i.Hide();
        window.Show();
    }
}
