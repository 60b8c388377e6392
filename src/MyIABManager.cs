using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's side of Google Play billing. Prices come back through the callback given to
/// GetPrices; a bought product is consumed first, and only then E_ResultPurchase(true) and
/// OnPurchasedItem are raised. Crediting is left to the handlers (Shop2.CompleteOnlinePurchase).
/// </summary>
public class MyIABManager : MonoBehaviour
{
    public static MyIABManager i
    {
        get
        {
            if (thisComponent == null)
            {
                thisComponent = FindObjectOfType<MyIABManager>();
            }
            return thisComponent;
        }
        set
        {
            thisComponent = value;
        }
    }
    public static MyIABManager thisComponent = null;

    /// <summary>
    /// The application's licence key, passed to GoogleIAB.init.
    /// </summary>
    public string publicKey = string.Empty;

    public event Action<bool> E_ResultPurchase;
    public event Action<string> OnPurchasedItem;

    Action<string, string> applyPrice;

    void Awake()
    {
        GoogleIAB.init(publicKey);
    }

    void OnEnable()
    {
        GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailedEvent;
        GoogleIABManager.purchaseSucceededEvent += PurchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += PurchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += ConsumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += ConsumePurchaseFailedEvent;
    }

    void OnDisable()
    {
        GoogleIABManager.queryInventorySucceededEvent -= QueryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= QueryInventoryFailedEvent;
        GoogleIABManager.purchaseSucceededEvent -= PurchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= PurchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent -= ConsumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= ConsumePurchaseFailedEvent;
    }

    /// <summary>
    /// Asks the store for the products; each priced product is passed to applyPrice as (id, price).
    /// </summary>
    public void GetPrices(string[] ids, Action<string, string> applyPrice)
    {
        this.applyPrice = applyPrice;
        GoogleIAB.queryInventory(ids);
    }

    public void BuyDonateMoney(string id)
    {
        GoogleIAB.purchaseProduct(id);
    }

    void QueryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        foreach (var sku in skus)
        {
            applyPrice(sku.productId, sku.price);
        }
    }

    void QueryInventoryFailedEvent(string error)
    {
        Debug.Log("цены не получены: " + error);
    }

    /// <summary>
    /// Donate money is consumable, so the product is consumed before the purchase is reported.
    /// </summary>
    void PurchaseSucceededEvent(GooglePurchase purchase)
    {
        GoogleIAB.consumeProduct(purchase.productId);
    }

    void PurchaseFailedEvent(string error)
    {
        Debug.Log("покупка не удалась: " + error);
        if (E_ResultPurchase != null) E_ResultPurchase(false);
    }

    void ConsumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        if (E_ResultPurchase != null) E_ResultPurchase(true);
        if (OnPurchasedItem != null) OnPurchasedItem(purchase.productId);
    }

    void ConsumePurchaseFailedEvent(string error)
    {
        Debug.Log("использование покупки не удалось: " + error);
        if (E_ResultPurchase != null) E_ResultPurchase(false);
    }
}
