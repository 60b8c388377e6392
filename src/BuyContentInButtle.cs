using System.Collections;
using UnityEngine;

/// <summary>
/// Offers the shop when a locked or unaffordable tower, upgrade or spell is clicked in battle. The
/// shop opens on its game item tab (1) with the item that unlocks the content selected, or, when
/// the content is open but the energy is short, the donate conversion with the missing amount
/// filled in.
/// </summary>
public class BuyContentInButtle : MonoBehaviour
{
    public static BuyContentInButtle i
    {
        get
        {
            if (thisComponent == null)
            {
                thisComponent = FindObjectOfType<BuyContentInButtle>();
            }
            return thisComponent;
        }
        set
        {
            thisComponent = value;
        }
    }
    public static BuyContentInButtle thisComponent = null;

    /// <summary>
    /// kind: 1 build (id is the index in area.towers), 2 upgrade (id is the tower in
    /// StaticBaseInformation), 3 spell (id is the spell in StaticBaseInformation).
    /// </summary>
    public void ProgrammRecervedPurchase(bool notEnoughMoney, bool locked, int kind, int id, int cost, BuildingArea area = null)
    {
        int indexElement = -1;
        string textConvert = null;
        if (locked)
        {
            ElementShop.typeElement type = kind == 3 ? ElementShop.typeElement.unlockSpell : ElementShop.typeElement.unlockTower;
            int idInSBI = kind == 1 ? area.towers[id].idTowerIn_SBI : id;
            indexElement = FindGameItem(type, idInSBI);
        }
        else if (notEnoughMoney)
        {
            indexElement = FindGameItem(ElementShop.typeElement.convertDonate, -1);
            // Donate needed to cover the missing energy, rounded up.
            textConvert = Mathf.CeilToInt((float)(cost - Money.i._availableResource) / Shop2.i.coefficConvertDonateIntoEnergy).ToString();
        }
        StartCoroutine(ProgrammOpenShop(indexElement, textConvert));
    }

    /// <summary>
    /// Returns -1 when no game item of that type (and, for unlocks, that content) exists.
    /// </summary>
    int FindGameItem(ElementShop.typeElement type, int idInSBI)
    {
        for (int i = 0; i < Shop2.i.buttonsGameItem.Count; i++)
        {
            ElementShop element = Shop2.i.buttonsGameItem[i];
            if (element.type == type && (idInSBI == -1 || element.indexElementInSBI == idInSBI))
                return i;
        }
        return -1;
    }

    /// <summary>
    /// The toolbar takes the tab on its first Update after the shop's GUI shows, and the shop
    /// switches to it (index 0) on its own Update, so the element is selected one frame later.
    /// </summary>
    IEnumerator ProgrammOpenShop(int indexElement, string textConvert)
    {
        Shop2.i.Show();
        PauseManager.IsPaused = true;
        while (!Shop2.i.toolBar.currentEnable)
            yield return null;
        Shop2.i.toolBar.SetActiveElement(1);
        while (Shop2.i.toolBar.nowActiveElement != 1)
            yield return null;
        yield return null;
        if (indexElement != -1)
        {
            Shop2.i.indexSelectionElement = indexElement;
            Shop2.i.selectionElement = Shop2.i.buttonsGameItem[indexElement];
        }
        if (textConvert != null)
            Shop2.i.TextFieldForConvet.text = textConvert;
    }
}
