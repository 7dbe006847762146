/*
 * One purchasable card inside a store panel. InitItem stores the category name and item data and
 * fills in the title, sprite, description and price text. A click plays the button sound and hands
 * the stored item to GameStoreManager.PurchaseProduct. UIStore reads the category back to match
 * each panel to its tab.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

public class UIStoreSubCategory : MonoBehaviour
{
    #region Variables

    [SerializeField]
    Text txt_Tittle;
    [SerializeField]
    Image spr_Image;
    [SerializeField]
    Text txt_Description;
    [SerializeField]
    Text txt_Price;
    [SerializeField]
    Button btn_Category;

    [HideInInspector]
    public string category;

    SubCategoryAttributes itemAttributes;

    #endregion

    private void Awake()
    {
        btn_Category.onClick.AddListener(OnCategory);
    }
    // Use this for initialization
    void Start()
    {

    }

    #region Custom Methods

    public void InitItem(string cate ,Sprite icon, SubCategoryAttributes item)
    {
        category = cate;
        itemAttributes = item;

        txt_Tittle.text = item.itemName;
        spr_Image.sprite = item.itemSprite;
        // Example: quantity 500 in category Cash reads "+ 500 Cash".
        txt_Description.text = "+ " + item.itemQuantity + " " + cate;

        // IAP items show the store's price text; all other items show the integer itemPrice.
        if (item.iAP.isIAP)
        {
            txt_Price.text = item.iAP.itemIAPPrice;
        }
        else
        {
            txt_Price.text = item.itemPrice.ToString();
        }

    }
    string GetFirstAplhabet(string str)
    {
        char[] ch = str.ToCharArray();
        return ch[0].ToString();
        
    }
    public string GetCategory()
    {
        return category;
    }

    void OnCategory()
    {
        GameConfiguration.PlayButtonSound();

        GameStoreManager.Instance.PurchaseProduct(itemAttributes);
    }
    #endregion


}
