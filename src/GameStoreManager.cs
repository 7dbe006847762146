/*
 * Carries out store purchases, chosen by each item's purchase type. Cash and Gold items are paid
 * from balances read and written through GameConfiguration, and only when the balance covers
 * itemPrice. IAP items send their SKU to IntegrationManager; the item is granted in
 * PurchaseCallBack when the completion callback fires, followed by a success popup. Every grant
 * ends with UpdateStats, which asks UIManager to refresh the values on screen.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameStoreManager : Singleton<GameStoreManager>
{
    #region Variables

    /// <summary>
    /// Only one in-flight IAP item is held, so starting another IAP purchase replaces it; the
    /// callback checks the completed SKU against this.
    /// </summary>
    SubCategoryAttributes pendingPack;

    #endregion

    #region Lifecycle Methods
    // Use this for initialization
    void Start()
    {

    }

    #endregion

    #region Action Methods

    public void PurchaseProduct(SubCategoryAttributes item)
    {
        switch (item.purchaseType)
        {
            case PurchaseType.Cash:
                PurchaseByCash(item);
                break;
            case PurchaseType.Gold:
                PurchaseByGold(item);
                break;
            case PurchaseType.IAP:
                pendingPack = item;
                DoInApp(item.iAP.itemSKU);
                break;
        }
    }

    void PurchaseByCash(SubCategoryAttributes item)
    {
        int cash = GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameCashKey);

        // Example: price 100 with 250 cash writes 150 back, then passes itemQuantity for itemKey.
        // With 80 cash nothing is charged or granted.
        if (item.itemPrice <= cash)
        {
            cash -= item.itemPrice;
            GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameCashKey, cash);
            GameConfiguration.SetVariableIntegerGameKeyValue(item.itemKey, item.itemQuantity);
            UpdateStats();
        }
        else
        {
        }
    }

    void WatchVideo(string str)
    {
    }

    void PurchaseByGold(SubCategoryAttributes item)
    {
        int gold = GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameGoldKey);

        if (item.itemPrice <= gold)
        {
            gold -= item.itemPrice;
            GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameGoldKey, gold);
            GameConfiguration.SetVariableIntegerGameKeyValue(item.itemKey, item.itemQuantity);
            UpdateStats();
        }
    }

    void DoInApp(string sku)
    {
        // The callback closure captures the SKU so that PurchaseCallBack can tell which product
        // completed.
        IntegrationManager.Instance.PurchaseProduct(sku, () => PurchaseCallBack(sku));
    }

    void PurchaseCallBack(string sku)
    {
        if (pendingPack != null)
        {
            // A completed SKU that differs from the pending pack grants nothing, so a callback for
            // an older request cannot credit the current one.
            if (sku.Equals(pendingPack.iAP.itemSKU))
            {
                GameConfiguration.SetVariableIntegerGameKeyValue(pendingPack.itemKey, pendingPack.itemQuantity);
                UpdateStats();
                UIManager.Instance.ShowPopup(PopupInEffects.Top, UIPopupType.OneButtonPopup,
                                                   "Congratulations",
                                                   "You have successfully purchased this pack.",
                                                   new KeyValuePair<string, Action>("OK",
                                                                        () =>
                                                                        {
                                                                            GameConfiguration.PlayButtonSound();
                                                                            UIManager.Instance.DismissPopup();
                                                                        }));
            }
        }
    }

    void UpdateStats()
    {
        UIManager.Instance.UpdateValues();
    }
    #endregion
}
