/*
 * A level-selection entry: InitLevel copies a LevelItem's sprite and name into the UI and marks
 * the entry as unlocked or selected from stored integer keys. Clicking the entry passes it to its
 * UILevelSelection, which owns the highlight.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemGameLevel : MonoBehaviour
{
    [HideInInspector]
    public LevelItem level;
    [SerializeField]
    private Button btn_Level;
    [SerializeField]
    private Image img_Icon;
    [SerializeField]
    private Image img_Selected;
    [SerializeField]
    private Text txt_LevelName;
    private UILevelSelection myManager;
    private void Awake()
    {
        btn_Level.onClick.AddListener(OnLevel);
    }
    void Start()
    {
        
    }
    /// <summary>
    /// Must run before any click, since OnLevel uses myManager. The button is interactable only
    /// when the key named by lvl_name holds 1. The level with index 1 writes that value itself, so
    /// it is always playable.
    /// </summary>
    public void InitLevel(LevelItem item, UILevelSelection manager)
    {
        level = item;
        myManager = manager;

        //init values;
        img_Icon.sprite = level.lvl_Image;
        txt_LevelName.text = level.lvl_name;
        if (level.lvl_Index.Equals(1))
        {
            GameConfiguration.SetIntegerGameKeyValue(level.lvl_name, 1);
        }
        if (GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameSelectedlevel).Equals(level.lvl_Index))
        {
            img_Selected.enabled = true;
        }
        else
        {
            img_Selected.enabled = false;
        }

        if (GameConfiguration.GetIntegerGameKeyValue(level.lvl_name).Equals(1))
        {
            btn_Level.interactable = true;
        }
        else
        {
            btn_Level.interactable = false;
        }
    }
    public void SetImageSelected(bool val)
    {
        img_Selected.enabled = val;
    }
    private void OnLevel()
    {
        GameConfiguration.PlayButtonSound();
        myManager.InitLevelItem(this);
    }
}
/// <summary>
/// Inspector data for one level; lvl_name also serves as the key that stores its unlock state.
/// </summary>
[System.Serializable]
public class LevelItem
{
    public string lvl_name;
    public Sprite lvl_Image;
    public int lvl_Index;
}
