/*
 * Builds the level list. On Start it resets the selected level to 1, then clones one ItemGameLevel
 * per LevelItem into the showcase panel. It keeps the clones so a click can move the single
 * highlight, and Next moves on to weapon selection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UILevelSelection : MonoBehaviour
{
    [SerializeField]
    private LevelItem[] levels;
    [SerializeField]
    private ItemGameLevel item_Level;
    [SerializeField]
    private Transform pnl_LevelShowCase;
    [SerializeField]
    private Button btn_Next;

    private List<ItemGameLevel> ref_levels = new List<ItemGameLevel>();
    private void Awake()
    {
        btn_Next.onClick.AddListener(OnNext);
    }
    // Use this for initialization
    void Start()
    {
        // Written before the items are built, so each item's InitLevel sees index 1 as the
        // selected level.
        GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameSelectedlevel, 1);
        InitLevelSelection();
    }

    /// <summary>
    /// Clears every highlight before setting this one, so at most one entry built here shows as
    /// selected.
    /// </summary>
    public void InitLevelItem(ItemGameLevel lv)
    {
        foreach(ItemGameLevel gl in ref_levels)
        {
            gl.SetImageSelected(false);
        }
        lv.SetImageSelected(true);
        GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameSelectedlevel, lv.level.lvl_Index);
        Debug.Log(GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameSelectedlevel));
    }
    private void InitLevelSelection()
    {
        foreach(LevelItem item in levels)
        {
            ItemGameLevel lv = Instantiate(item_Level);
            ref_levels.Add(lv);
            lv.InitLevel(item,this);
            lv.transform.SetParent(pnl_LevelShowCase, false);
        }
    }
    private void OnNext()
    {
        UIManager.Instance.GoToScreen(UIScreenType.WeaponSelection);
        UIManager.Instance.wsFade.SetAlpha(1, 0.15f);
        UIManager.Instance.SetWeaponSelection(true);
    }
}
