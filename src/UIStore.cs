/*
 * Builds the store at Start from the configured StoreCategory array. Each category gets one
 * CategoryItem tab under parent_MainCategory. Each category with a non-empty item list also gets a
 * panel named after it under parent_SubCategory, holding one UIStoreSubCategory card per item. A
 * tab click, or GotoCategory with a tab index, highlights that tab and shows the panel whose cards
 * carry the same category name, hiding the others. Panels are found by name rather than by index
 * because categories without items have a tab but no panel.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System;

public class UIStore : MonoBehaviour
{
    #region Variables
    [SerializeField]
    StoreCategory[] mainCategories;
    [SerializeField]
    GameObject item_MainCategory;
    [SerializeField]
    GameObject item_SubCategory;
    [SerializeField]
    GameObject pnl_SubCategory;
    [SerializeField]
    Transform parent_MainCategory;
    [SerializeField]
    Transform parent_SubCategory;
    [SerializeField]
    Button btn_Back;

    List<CategoryItem> ref_mainCategories = new List<CategoryItem>();
    /// <summary>
    /// Holds panels only for categories that have items, so its indices can lag behind those of
    /// ref_mainCategories.
    /// </summary>
    List<Transform> ref_SubCategories = new List<Transform>();
    #endregion

    #region Lifecycle

    void Awake()
    {

    }

    void OnBack()
    {
        GameConfiguration.PlayButtonSound();
    }
    public void Start()
    {
        InitGameStore();
    }

    #endregion

    #region GameStore Core

    void InitGameStore()
    {
        for (int i = 0; i < mainCategories.Length; i++)
        {
            GameObject g = Instantiate(item_MainCategory);
            var item = g.GetComponent<CategoryItem>();

            ref_mainCategories.Add(item);

            item.spr_Selected = mainCategories[i].sprSelected;
            item.spr_UnSelected = mainCategories[i].sprUnSelected;
            item.InitCategory(mainCategories[i].sprUnSelected, mainCategories[i].category);
            item.onCategory += OnMainCategory;
            item.transform.SetParent(parent_MainCategory, false);

            if (mainCategories[i].haveSubCategories)
            {
                // A category flagged as having subcategories but given an empty array gets no
                // panel.
                if (!mainCategories[i].subCategories.Length.Equals(0))
                {
                    GameObject p = Instantiate(pnl_SubCategory);
                    p.name = mainCategories[i].category;
                    p.transform.SetParent(parent_SubCategory, false);
                    ref_SubCategories.Add(p.transform);

                    for (int j = 0; j < mainCategories[i].subCategories.Length; j++)
                    {
                        GameObject g1 = Instantiate(item_SubCategory);

                        g1.transform.SetParent(p.transform, false);

                        var sc = g1.GetComponent<UIStoreSubCategory>();
                        sc.InitItem(mainCategories[i].category,mainCategories[i].sprCategoryIcon, mainCategories[i].subCategories[j]);
                    }
                }
            }
        }

        // Opens the second tab at start, so at least two categories must be configured.
        SwitchBetweenMainCategoriesItems(ref_mainCategories[1]);
        SwitchBetweenSubCategoriesItems(ref_mainCategories[1].GetCategory());

    }

    void OnMainCategory(CategoryItem category)
    {
        GameConfiguration.PlayButtonSound();

        SwitchBetweenMainCategoriesItems(category);
        SwitchBetweenSubCategoriesItems(category.GetCategory());
    }

    /// <summary>
    /// Example: tabs Gold (no panel), Cash and Packs give panels [Cash, Packs], so "Packs" is tab 2
    /// but panel 1. The name is read from the first card in each panel, and a name with no panel
    /// returns 0, which shows the first panel.
    /// </summary>
    int GetIndexOfCategory(string category)
    {
        int index = 0;
        int j = 0;
        foreach (Transform item in ref_SubCategories)
        {
            string cate = item.GetComponentInChildren<UIStoreSubCategory>().GetCategory();
            if (cate.Equals(category))
            {
                index = j;
                break;
            }
            j++;
        }

        return index;
    }

    public void GotoCategory(int index)
    {
        SwitchBetweenMainCategoriesItems(ref_mainCategories[index]);
        SwitchBetweenSubCategoriesItems(ref_mainCategories[index].GetCategory());
    }

    /// <summary>
    /// Dims every tab to 0.35 alpha, then gives the chosen one full alpha and stops it taking
    /// clicks, so it cannot be reselected.
    /// </summary>
    void SwitchBetweenMainCategoriesItems(CategoryItem c)
    {
        foreach (CategoryItem item in ref_mainCategories)
        {
            item.btn_Category.image.sprite = item.spr_UnSelected;
            item.canvasGroup.alpha = 0.35f;
            item.canvasGroup.blocksRaycasts = true;
        }

        c.btn_Category.image.sprite = c.spr_Selected;
        c.canvasGroup.alpha = 1;
        c.canvasGroup.blocksRaycasts = false;

    }

    void SwitchBetweenSubCategoriesItems(string category)
    {
        foreach (Transform item in ref_SubCategories)
        {
            item.gameObject.SetActive(false);
        }

        ref_SubCategories[GetIndexOfCategory(category)].gameObject.SetActive(true);
    }

    #endregion
}
