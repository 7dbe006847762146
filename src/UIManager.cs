/*
 * Central UI controller: Init maps each UIScreenType to the UIScreen child that declares it and
 * takes the first UIPopup child. Other code switches screens through GoToScreen, which hides the
 * current screen and shows the next one in the hide callback. It also pushes the old screen ID
 * onto a back stack that GoBack pops. ShowPopup and DismissPopup pair the popup with a backdrop
 * fade, and the cash and gold labels are redrawn only when UpdateValues is called.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class UIManager : Singleton<UIManager>
{
    private Dictionary<UIScreenType, UIScreen> screenRefs;
    private UIPopup popup;
    private UIScreen activeScreen;
    private Stack<UIScreenType> historyStack;

    [SerializeField]
    private Button btn_Cash;

    [SerializeField]
    private Button btn_Gold;

    [SerializeField]
    private Text txt_CashValue;

    [SerializeField]
    private Text txt_GoldValue;

    [SerializeField]
    private GameObject weaponShowCase;

    public FadeInOut wsFade;
    [HideInInspector]
    public FadeInOut fade;

    public override void Awake()
    {
        btn_Cash.onClick.AddListener(OnCash);
        btn_Gold.onClick.AddListener(OnGold);

        Init();
    }

    void Update()
    {
           // Keyboard shortcuts: C passes 1000000 to both the cash and gold keys, and D only
           // redraws the labels.
           if(Input.GetKeyDown(KeyCode.C))
        {
            GameConfiguration.SetVariableIntegerGameKeyValue(GameConfiguration.gameCashKey, 1000000);
            GameConfiguration.SetVariableIntegerGameKeyValue(GameConfiguration.gameGoldKey, 1000000);
            UpdateValues();
        }
        if(Input.GetKeyDown(KeyCode.D))
        {
            UpdateValues();
        }
    }
    private void Init()
    {
        historyStack = new Stack<UIScreenType>();
        screenRefs = new Dictionary<UIScreenType, UIScreen>();
        // Every enum value gets a null entry first, so lookups for screens that are not present
        // find null instead of throwing.
        foreach (UIScreenType type in Enum.GetValues(typeof(UIScreenType)))
        {
            screenRefs.Add(type, null);
        }
        // With one child or none, setup stops here, leaving popup, fade and activeScreen unset and
        // the labels unrefreshed.
        if (this.transform.childCount <= 1)
        {
            return;
        }
        foreach (Transform child in transform)
        {
            if (child.GetComponent<UIScreen>() != null)
            {
                // Keyed by the screen's own screenID, not by child order; a later child with the
                // same ID replaces the earlier one.
                screenRefs[child.GetComponent<UIScreen>().screenID] = child.GetComponent<UIScreen>();
            }
            else if (popup == null && child.GetComponent<UIPopup>() != null)
            {
                popup = child.GetComponent<UIPopup>();
            }
        }
        // The first registered screen that is already visible becomes active, or null if none is.
        activeScreen = screenRefs.Where(n => n.Value != null && n.Value.isVisible == true).Select(n => n.Value).FirstOrDefault();
        fade = FindObjectOfType<FadeInOut>();
        UpdateValues();
    }

    public void GoToScreen(UIScreenType type)
    {
        if (activeScreen != null)
        {
            // With an empty stack, the current ID is pushed even when moving to the same screen;
            // with a non-empty stack, a same-screen move, e.g. Store to Store, adds nothing.
            if(historyStack.Count != 0)
            {
                if(!activeScreen.screenID.Equals(type))
                {
                    historyStack.Push(activeScreen.screenID);
                }
            }
            else
            {
                historyStack.Push(activeScreen.screenID);
            }
            // The next screen is shown only after the hide finishes, inside its callback.
            activeScreen.Hide(() =>
            {
                ShowScreen(type);
            });
        }
        else
        {
            ShowScreen(type);
        }
    }
    public void GoBack()
    {
        GameConfiguration.PlayButtonSound();
        if(historyStack.Count != 0)
        {
            // The ID is popped inside the hide callback, so the stack shrinks only when the hide
            // completes.
            activeScreen.Hide(() => {
                ShowScreen(historyStack.Pop());
            });
         }
    }

    public void ShowScreen(UIScreenType type)
    {
        if (screenRefs[type] != null)
        {
            screenRefs[type].Show();
            activeScreen = screenRefs[type];
        }
        else
        {
            Debug.Log(type.ToString() + " screen is missing from the UI Root");
        }
    }
    public void HideScreen(UIScreenType type)
    {
        if (screenRefs[type] != null)
        {
            screenRefs[type].Hide();
            // Clears activeScreen no matter which screen was hidden, so the next GoToScreen
            // neither hides anything nor pushes history.
            activeScreen = null;
        }
    }

    public void ShowPopup(UIPopupType type, string title, string description, params KeyValuePair<string, Action>[] buttonparams)
    {
        fade.SetAlpha(1, 0.15f);
        popup.Show(type, title, description, buttonparams);
    }
    public void ShowPopup(PopupInEffects effect, UIPopupType type, string title, string description, params KeyValuePair<string, Action>[] buttonparams)
    {
        fade.SetAlpha(1, 0.15f);
        popup.Show(effect, type, title, description, buttonparams);
    }

    public void DismissPopup()
    {
        fade.SetAlpha(0, 0.15f);
        popup.Dismiss();
    }

    public void UpdateValues()
    {
        txt_CashValue.text = GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameCashKey).ToString();
        txt_GoldValue.text = GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameGoldKey).ToString();
    }
    public void SetWeaponSelection(bool val)
    {
        weaponShowCase.SetActive(val);
    }
    private void OnCash()
    {
        GameConfiguration.PlayButtonSound();
        // Switches to the store only when not already on it, then selects category 0 on the first
        // UIStore found.
        if (activeScreen == null || !activeScreen.screenID.Equals(UIScreenType.Store))
        {
            UIManager.Instance.GoToScreen(UIScreenType.Store);
        }
        FindObjectOfType<UIStore>().GotoCategory(0);
    }
    private void OnGold()
    {
        GameConfiguration.PlayButtonSound();
        if (activeScreen == null || !activeScreen.screenID.Equals(UIScreenType.Store))
        {
            UIManager.Instance.GoToScreen(UIScreenType.Store);
        }
        FindObjectOfType<UIStore>().GotoCategory(1);
    }
}
