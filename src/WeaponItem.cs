/*
 * A tile in the weapon grid, plus the serializable weapon data and the PurchaseType enum that the
 * stores share. InitWeapon keeps the Weapon and its owning WeaponStore, names the GameObject and
 * shows the icon. It then turns on the selected overlay when gameSelectedWeapon equals
 * weaponIndex, and the lock overlay unless the value under the weapon's name is 1. A click plays
 * the button sound and passes the tile back to WeaponStore.InitWeapon.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponItem : MonoBehaviour
{
    [SerializeField]
    Image img_Weapon;
    [SerializeField]
    Button btn_weapon;
    [SerializeField]
    Transform pnl_Locked;
    [SerializeField]
    Transform pnl_Selected;

    [HideInInspector]
    public Weapon weaponAttributes;

    WeaponStore manager;

    private void Awake()
    {
        btn_weapon.onClick.AddListener(OnWeapon);
    }

    public void InitWeapon(Weapon w, WeaponStore m)
    {
        weaponAttributes = w;
        manager = m;
        this.name = w.weaponName;

        this.img_Weapon.sprite = weaponAttributes.weaponIcon;

        // Weapons that are not for sale are written as owned on every init, so they never show the
        // lock.
        if (!weaponAttributes.isWeaponPurchaseable)
        {
            GameConfiguration.SetIntegerGameKeyValue(weaponAttributes.weaponName, 1);
        }


        if (GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameSelectedWeapon).Equals(weaponAttributes.weaponIndex))
        {
            SetSelectedPanel(true);
        }
        else
        {
            SetSelectedPanel(false);
        }

        // Any stored value other than 1 shows the lock.
        if (GameConfiguration.GetIntegerGameKeyValue(weaponAttributes.weaponName).Equals(1))
        {
            SetLockedPanel(false);
        }
        else
        {
            SetLockedPanel(true);
        }
    }

    public void SetSelectedPanel(bool val)
    {
        pnl_Selected.gameObject.SetActive(val);
    }

    public void SetLockedPanel(bool val)
    {
        pnl_Locked.gameObject.SetActive(val);
    }
    void OnWeapon()
    {
        GameConfiguration.PlayButtonSound();
        manager.InitWeapon(this);
    }
}
public enum PurchaseType { Cash, Gold, IAP }

[System.Serializable]
public class Weapon
{
    public string weaponName;
    public GameObject weaponObj;
    public Sprite weaponIcon;
    public int weaponDamage;
    public int weaponClipSize;
    public int weaponRange;
    public int weaponIndex;
    public bool isWeaponPurchaseable;
    public WeaponPurchaseable purchasingAttributes;
}
[System.Serializable]
public class WeaponPurchaseable
{
    public PurchaseType purchaseType;
    public int weaponPrice;
    public IAPAttributes iAP;
}
