/*
 * Drives the weapon selection screen. Start spawns one WeaponItem tile per configured Weapon and
 * displays the one at the stored selected index. InitWeapon then makes a tile current and redraws
 * the stats panel, the active weapon model and the selected overlays. A single select button
 * equips an owned or free weapon or buys an unowned one with cash or gold; a shortfall opens a
 * popup offering the weapon's in-app purchase through IntegrationManager. State is shared with
 * WeaponItem through GameConfiguration: an integer 1 under the weapon's name marks it owned, and
 * gameSelectedWeapon holds the equipped weaponIndex.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class WeaponStore : MonoBehaviour
{
    #region Variables
    [SerializeField]
    Weapon[] weapons;
    [SerializeField]
    GameObject itemWeapon;
    [SerializeField]
    Transform pnl_WeaponShowCase;
    [SerializeField]
    Sprite spr_Cash, spr_Gold;
    [Header("Weapon Stats")]
    [SerializeField]
    Text txt_WeaponName;
    [SerializeField]
    Text txt_WeaponDamage;
    [SerializeField]
    Text txt_WeaponClip;
    [SerializeField]
    Text txt_WeaponRange;
    [SerializeField]
    Button btn_SelectWeapon;
    [SerializeField]
    Text txt_WeaponPrice;
    [SerializeField]
    Image img_WeaponPriceIcon;
    [SerializeField]
    Button btn_Next;

    /// <summary>
    /// The weapon on display. Every action method reads it, so InitWeaponStore must have run first.
    /// </summary>
    WeaponItem currentWeaponItem;

    List<WeaponItem> ref_Weapons = new List<WeaponItem>();
    #endregion

    #region Lifecycle
    private void Awake()
    {
        btn_SelectWeapon.onClick.AddListener(OnSelectWeapon);
        btn_Next.onClick.AddListener(OnNext);
    }

    // Use this for initialization
    void Start()
    {
        InitWeaponStore();
    }
    #endregion

    #region Action Methods
    /// <summary>
    /// Also the refresh path after every equip or purchase, re-reading ownership and the selected
    /// index.
    /// </summary>
    public void InitWeapon(WeaponItem w)
    {
        currentWeaponItem = w;

        InitWeaponStats();
        SetWeaponModel();
        SetWeaponsSelectedPanel();
    }

    void InitWeaponStore()
    {
        foreach (Weapon item in weapons)
        {
            GameObject weaponObject = Instantiate(itemWeapon);
            weaponObject.transform.SetParent(pnl_WeaponShowCase, false);

            var weaponItem = weaponObject.GetComponent<WeaponItem>();
            ref_Weapons.Add(weaponItem);

            weaponItem.InitWeapon(item, this);
        }

        // The stored selected index is used as a list position, so each weaponIndex must equal its
        // weapon's place in weapons; a stored 2 opens the third tile.
        InitWeapon(ref_Weapons[GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameSelectedWeapon)]);
    }

    /// <summary>
    /// Outcomes: an owned, equipped weapon shows "Equipped" with Next enabled and select disabled.
    /// An owned weapon that is not equipped, or any non-purchasable weapon that is not equipped,
    /// shows "Equip" with select enabled and Next disabled. An unowned weapon shows its price and
    /// currency icon with select enabled and Next disabled.
    /// </summary>
    void InitWeaponStats()
    {
        string priceText = string.Empty;

        bool isPriceButtonInteractable = true;
        bool isNextButtonInteractable = true;
        bool isPriceSpriteEnable = true;

        txt_WeaponName.text = currentWeaponItem.weaponAttributes.weaponName;
        txt_WeaponDamage.text = currentWeaponItem.weaponAttributes.weaponDamage.ToString();
        txt_WeaponClip.text = currentWeaponItem.weaponAttributes.weaponClipSize.ToString();
        txt_WeaponRange.text = currentWeaponItem.weaponAttributes.weaponRange.ToString();

        if (currentWeaponItem.weaponAttributes.isWeaponPurchaseable)
        {
            // A value of 1 under the weapon's name means owned, the same flag WeaponItem uses for
            // its lock.
            if (GameConfiguration.GetIntegerGameKeyValue(currentWeaponItem.weaponAttributes.weaponName).Equals(1))
            {
                isPriceSpriteEnable = false;
                if (GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameSelectedWeapon).Equals(currentWeaponItem.weaponAttributes.weaponIndex))
                {
                    priceText = "Equipped";
                    isPriceButtonInteractable = false;
                    isNextButtonInteractable = true;
                }
                else
                {
                    priceText = "Equip";
                    isPriceButtonInteractable = true;
                    isNextButtonInteractable = false;
                }
            }
            else
            {
                priceText = currentWeaponItem.weaponAttributes.purchasingAttributes.weaponPrice.ToString();

                // An IAP purchase type sets no icon here, so the sprite from the previously shown
                // weapon stays and is still enabled.
                if (currentWeaponItem.weaponAttributes.purchasingAttributes.purchaseType.Equals(PurchaseType.Cash))
                {
                    img_WeaponPriceIcon.sprite = spr_Cash;
                }
                else if (currentWeaponItem.weaponAttributes.purchasingAttributes.purchaseType.Equals(PurchaseType.Gold))
                {
                    img_WeaponPriceIcon.sprite = spr_Gold;
                }
                isPriceButtonInteractable = true;
                isNextButtonInteractable = false;
                isPriceSpriteEnable = true;
            }
        }
        else
        {
            isPriceSpriteEnable = false;
            if (GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameSelectedWeapon).Equals(currentWeaponItem.weaponAttributes.weaponIndex))
            {
                priceText = "Equipped";

                isPriceButtonInteractable = false;
                isNextButtonInteractable = true;
            }
            else
            {
                priceText = "Equip";

                isPriceButtonInteractable = true;
                isNextButtonInteractable = false;
            }
        }

        btn_SelectWeapon.interactable = isPriceButtonInteractable;
        btn_Next.interactable = isNextButtonInteractable;
        txt_WeaponPrice.text = priceText;
        img_WeaponPriceIcon.enabled = isPriceSpriteEnable;
    }

    /// <summary>
    /// Hides every model before showing the current one, so only one is active; each weaponObj must
    /// be assigned.
    /// </summary>
    void SetWeaponModel()
    {
        foreach (Weapon item in weapons)
        {
            item.weaponObj.SetActive(false);
        }

        currentWeaponItem.weaponAttributes.weaponObj.SetActive(true);
    }

    /// <summary>
    /// One button serves both equip and buy: owned or free weapons are equipped and redrawn, and
    /// unowned ones go to BuyWeapon.
    /// </summary>
    void OnSelectWeapon()
    {
        if (currentWeaponItem.weaponAttributes.isWeaponPurchaseable)
        {
            if (GameConfiguration.GetIntegerGameKeyValue(currentWeaponItem.weaponAttributes.weaponName).Equals(1))
            {
                GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameSelectedWeapon, currentWeaponItem.weaponAttributes.weaponIndex);
                // Select weapon here
                InitWeapon(currentWeaponItem);
            }
            else
            {
                BuyWeapon();
            }
        }
        else
        {
            GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameSelectedWeapon, currentWeaponItem.weaponAttributes.weaponIndex);

            // Select weapon here
            InitWeapon(currentWeaponItem);
        }
        GameConfiguration.PlayButtonSound();
    }

    void OnStartGame()
    {
    }

    void BuyWeapon()
    {
        // Every purchase type other than Cash, IAP included, is charged in gold.
        if (currentWeaponItem.weaponAttributes.purchasingAttributes.purchaseType.Equals(PurchaseType.Cash))
        {
            PurchaseByCash();
        }
        else
        {
            PurchaseByGold();
        }
        GameConfiguration.PlayButtonSound();
    }

    void PurchaseByCash()
    {
        int cash = GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameCashKey);
        int price = currentWeaponItem.weaponAttributes.purchasingAttributes.weaponPrice;

        // Example: price 200 with 300 cash passes -200 to deduct it, marks the weapon owned and
        // equipped, re-inits the tile so its lock clears, and redraws the screen. With 150 cash
        // the popup offers the IAP instead.
        if (price <= cash)
        {
            GameConfiguration.SetVariableIntegerGameKeyValue(GameConfiguration.gameCashKey, -price);
            GameConfiguration.SetIntegerGameKeyValue(currentWeaponItem.weaponAttributes.weaponName, 1);
            GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameSelectedWeapon, currentWeaponItem.weaponAttributes.weaponIndex);
            currentWeaponItem.InitWeapon(currentWeaponItem.weaponAttributes, this);
            InitWeapon(currentWeaponItem);
            UIManager.Instance.UpdateValues();
        }
        else
        {
            ShowPopup("Cash");

        }
    }

    void PurchaseByGold()
    {
        int gold = GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameGoldKey);
        int price = currentWeaponItem.weaponAttributes.purchasingAttributes.weaponPrice;

        // Same steps as PurchaseByCash, run against the gold balance.
        if (price <= gold)
        {
            GameConfiguration.SetVariableIntegerGameKeyValue(GameConfiguration.gameGoldKey, -price);
            GameConfiguration.SetIntegerGameKeyValue(currentWeaponItem.weaponAttributes.weaponName, 1);
            GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameSelectedWeapon, currentWeaponItem.weaponAttributes.weaponIndex);
            currentWeaponItem.InitWeapon(currentWeaponItem.weaponAttributes, this);
            InitWeapon(currentWeaponItem);
            UIManager.Instance.UpdateValues();
        }
        else
        {
            ShowPopup("Gold");
        }
    }

    void ShowPopup(string str)
    {
        // The offer quotes the weapon's IAP price string, so iAP must be set even for cash or gold
        // weapons.
        string message = "You don't have enough " + str + " to purchase this weapon.\n Would you like to purchase this weapon for : " + currentWeaponItem.weaponAttributes.purchasingAttributes.iAP.itemIAPPrice + " ?";
        Debug.Log(message);
        UIManager.Instance.ShowPopup(UIPopupType.TwoButtonPopup,
                                            "Sorry!",
                                            message,
                                            new KeyValuePair<string, Action>("Cancel",
                                                                             () =>
                                                                             {
                                                                                 UIManager.Instance.DismissPopup();
                                                                             }),
                                             new KeyValuePair<string, Action>("Purchase",
                                                                              () =>
                                                                              {
                                                                                  // Purchase closes the popup inside DoInApp before
                                                                                  // the store call starts.
                                                                                  DoInApp();
                                                                              }));


    }

    private void DoInApp()
    {
        UIManager.Instance.DismissPopup();
        // Copying the field into a local is what ties the callback to this tile; a lambda reading
        // currentWeaponItem would see its value at callback time.
        WeaponItem item = currentWeaponItem;
        IntegrationManager.Instance.PurchaseProduct(item.weaponAttributes.purchasingAttributes.iAP.itemSKU, () => PurchaseWeaponByIAP(item));
        GameConfiguration.PlayButtonSound();
    }
    /// <summary>
    /// Runs as the purchase callback and acts on the weapon paid for, even if another is viewed by
    /// then.
    /// </summary>
    void PurchaseWeaponByIAP(WeaponItem item)
    {
        // Ownership is written before the tile re-inits, so the tile reads 1 and hides its lock.
        GameConfiguration.SetIntegerGameKeyValue(item.weaponAttributes.weaponName, 1);
        GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameSelectedWeapon, item.weaponAttributes.weaponIndex);

        item.InitWeapon(item.weaponAttributes, this);
        InitWeapon(item);
    }

    /// <summary>
    /// Moves the selected overlay to the viewed weapon whenever it is owned, even before it is
    /// equipped; viewing an unowned weapon leaves the overlays unchanged.
    /// </summary>
    void SetWeaponsSelectedPanel()
    {
        if (GameConfiguration.GetIntegerGameKeyValue(currentWeaponItem.weaponAttributes.weaponName).Equals(1))
        {
            foreach (WeaponItem item in ref_Weapons)
            {
                item.SetSelectedPanel(false);
            }

            currentWeaponItem.SetSelectedPanel(true);
        }
    }

    /// <summary>
    /// InitWeaponStats enables Next only when the viewed weapon is equipped. This fades wsFade,
    /// asks for the Loading screen, then inits the first active UILoading that FindObjectOfType
    /// finds.
    /// </summary>
    void OnNext()
    {
        UIManager.Instance.wsFade.SetAlpha(0, 0.15f);
        UIManager.Instance.GoToScreen(UIScreenType.Loading);
        FindObjectOfType<UILoading>().Init();
        UIManager.Instance.SetWeaponSelection(false);
        GameConfiguration.PlayButtonSound();
    }
    #endregion
}
