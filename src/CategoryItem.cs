/*
 * A store tab button. InitCategory sets its sprite and label and keeps the label as its category
 * string. A click passes the item itself to every handler on onCategory. UIStore fills in the
 * selected and unselected sprites and drives canvasGroup.
 */
using UnityEngine;
using UnityEngine.UI;

public class CategoryItem : MonoBehaviour
{
    public delegate void OnCategory(CategoryItem item);
    public OnCategory onCategory;

    public Button btn_Category;

    [HideInInspector]
    public Sprite spr_Selected;
    [HideInInspector]
    public Sprite spr_UnSelected;
    [HideInInspector]
    public CanvasGroup canvasGroup;

    [SerializeField]
    Text txt_CategoryName;

    string category;

    private void Awake()
    {
        // canvasGroup stays null when the object has no CanvasGroup.
        if (GetComponent<CanvasGroup>())
        {
            canvasGroup = GetComponent<CanvasGroup>();
        }
        btn_Category.onClick.AddListener(OnCategoryClick);
    }

    public void InitCategory(Sprite spr, string name)
    {
        btn_Category.GetComponent<Image>().sprite = spr;
        txt_CategoryName.text = name;
        category = name;
    }

    void OnCategoryClick()
    {
        if (onCategory != null)
        {
            onCategory(this);
        }
    }

    public string GetCategory()
    {
        return category;
    }
}
