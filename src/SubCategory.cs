/*
 * Serializable data the inspector fills to describe the store. A StoreCategory carries its name,
 * its tab and icon sprites, and its items. Each item carries its price and purchase type, the key
 * and quantity it grants, and its IAP and rewarded-video settings.
 */
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine;

[System.Serializable]
public class StoreCategory
{
    public string category;
    public Sprite sprSelected, sprUnSelected, sprCategoryIcon;
    public bool haveSubCategories;
    public SubCategoryAttributes[] subCategories;
}

[System.Serializable]
public class SubCategoryAttributes
{
    public string itemName;
    public PurchaseType purchaseType;
    public int itemQuantity;
    public Sprite itemSprite;
    public int itemPrice;
    public string itemKey;
    public IAPAttributes iAP;
    public WatchVideoAttributes watchVideo;
}
[System.Serializable]
public class WatchVideoAttributes
{
    public bool isItemAvaiableOnRewardedVideo;
    public int totalVideosCount;
}
[System.Serializable]
public class IAPAttributes
{
    public bool isIAP;
    public string itemSKU;
    public string itemIAPPrice;
}
