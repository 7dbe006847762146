/*
 * Main menu: Awake binds each button to a handler. Most handlers play the button sound and open a
 * popup through UIManager, whose Yes action does the work and then calls OnNo to dismiss it.
 * Store, settings and level selection are reached by switching screens. A rate-us prompt is driven
 * by two PlayerPrefs flags and shown by Defaultpopup on later launches or after repeated
 * CheckRateUS calls. Purchase and rewarded-video callbacks credit currency through
 * GameConfiguration and refresh the header values.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIMain : MonoBehaviour {
    [SerializeField]
    private Button btn_NoAds;
    [SerializeField]
    private Button btn_PrivacyPolicy;
    [SerializeField]
    private Button btn_MoreGames;
    [SerializeField]
    private Button btn_RateUs;
    [SerializeField]
    private Button btn_Setting;
    [SerializeField]
    private Button btn_DailyBonus;
    [SerializeField]
    private Button btn_FreeCash;
    [SerializeField]
    private Button btn_Exit;
    [SerializeField]
    private Button btn_Play;

    /// <summary>
    /// Set in the inspector and passed unchanged to Application.OpenURL by the matching popup's Yes
    /// action.
    /// </summary>
    [SerializeField]
    private string link_PrivacyPolicy;
    [SerializeField]
    private string link_MoreGames;

    //rate us and default popup
    private int rateUScount;
    private const string isRated = "isRated";
    private const string isPlayedOnce = "isPlayedOnce";
    [SerializeField]
    private int displayPopupAfter = 3;

    private void Awake() {
        btn_NoAds.onClick.AddListener(OnNoAds);
        btn_PrivacyPolicy.onClick.AddListener(OnPrivacyPolicy);
        btn_MoreGames.onClick.AddListener(OnMoreGame);
        btn_RateUs.onClick.AddListener(OnRateUs);
        btn_Setting.onClick.AddListener(OnSetting);
        btn_DailyBonus.onClick.AddListener(OnDailyBonus);
        btn_FreeCash.onClick.AddListener(OnFreeCash);
        btn_Exit.onClick.AddListener(OnExit);
        btn_Play.onClick.AddListener(OnPlay);

        // Run by name one second later rather than from Awake, so renaming Defaultpopup breaks
        // this string lookup.
        Invoke("Defaultpopup" , 1f);
    }

    /// <summary>
    /// Shared dismiss action: every popup button in this class ends by calling it, which fades the
    /// backdrop out and shrinks the popup.
    /// </summary>
    private void OnNo() {
        GameConfiguration.PlayButtonSound();
        UIManager.Instance.DismissPopup();
    }

    private void OnNoAds() {
        GameConfiguration.PlayButtonSound();
        UIManager.Instance.ShowPopup(PopupInEffects.Top, UIPopupType.TwoButtonPopup, "Remove Ads", "Do you want to purchase remove ads feature?",
            new KeyValuePair<string, System.Action>("Yes", () => {
                IntegrationManager.Instance.RemoveAds();
                OnNo();
            }),
            new KeyValuePair<string, System.Action>("No", OnNo));
    }

    private void OnPrivacyPolicy() {
        GameConfiguration.PlayButtonSound();
        UIManager.Instance.ShowPopup(PopupInEffects.Top, UIPopupType.TwoButtonPopup, "Confirmation", "Do you want to review our privacy policy?",
            new KeyValuePair<string, System.Action>("Yes", () => {
                Application.OpenURL(link_PrivacyPolicy);
                OnNo();
            }),
            new KeyValuePair<string, System.Action>("No", OnNo));
    }

    private void OnMoreGame() {
        GameConfiguration.PlayButtonSound();
        UIManager.Instance.ShowPopup(PopupInEffects.Bottom, UIPopupType.TwoButtonPopup, "Confirmation", "Do you want to play more games from our store?",
            new KeyValuePair<string, System.Action>("Yes", () => {
                Application.OpenURL(link_MoreGames);
                OnNo();
            }),
            new KeyValuePair<string, System.Action>("No", () => {
                OnNo();
                IntegrationManager.Instance.GameEvent(EventName.MoreAppRefuse);
            }));
    }

    public void OnRateUs() {
        GameConfiguration.PlayButtonSound();
        UIManager.Instance.ShowPopup(PopupInEffects.Right, UIPopupType.TwoButtonPopup, "Rate Us", "Please take a moment to rate " + Application.productName + " game?",
            new KeyValuePair<string, System.Action>("Yes", () => {
                // Opens the store page for this app's package identifier, then records the game as
                // rated so the automatic prompts stop.
                Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
                SetGameAsRated();
                OnNo();
            }),
            new KeyValuePair<string, System.Action>("No", OnNo));
    }

    private void OnSetting() {
        GameConfiguration.PlayButtonSound();
        UIManager.Instance.GoToScreen(UIScreenType.Settings);
        IntegrationManager.Instance.GameEvent(EventName.SettingsShown);
    }

    private void OnDailyBonus() {
        GameConfiguration.PlayButtonSound();
    }

    private void OnFreeCash() {
        GameConfiguration.PlayButtonSound();
        // The Yes/No popup is offered only when a rewarded video is ready; otherwise a one-button
        // notice is shown.
        if (IntegrationManager.Instance.HasRewardedVideo()) {
            UIManager.Instance.ShowPopup(PopupInEffects.Left, UIPopupType.TwoButtonPopup, "Confirmation", "Would you like to watch AD to get free cash?",
                new KeyValuePair<string, System.Action>("Yes", () => {
                    // The popup is dismissed right after the video is requested; cash is credited
                    // later, in FreeCashCallBack, when IntegrationManager invokes it.
                    IntegrationManager.Instance.ShowRewardedVideo(FreeCashCallBack);
                    OnNo();
                }),
                new KeyValuePair<string, System.Action>("No", OnNo));
        } else {
            UIManager.Instance.ShowPopup(PopupInEffects.Left, UIPopupType.OneButtonPopup, "Sorry", "AD is not available! \nPlease check your internet connection.",
               new KeyValuePair<string, System.Action>("OK", OnNo));
        }
    }

    private void FreeCashCallBack() {
        // Passes 100 to the cash key, then redraws the header labels, which otherwise keep showing
        // the old value.
        GameConfiguration.SetVariableIntegerGameKeyValue(GameConfiguration.gameCashKey, 100);
        UIManager.Instance.UpdateValues();
    }

    private void OnExit() {
        GameConfiguration.PlayButtonSound();
        IntegrationManager.Instance.GameEvent(EventName.ExitShown);
        UIManager.Instance.ShowPopup(PopupInEffects.Left, UIPopupType.TwoButtonPopup, "Confirmation", "Do you want to exit from game?",
            new KeyValuePair<string, System.Action>("Yes", () => {
                System.Diagnostics.Process.GetCurrentProcess().Kill();
                OnNo();
            }),
            new KeyValuePair<string, System.Action>("No", OnNo));
    }

    private void OnPlay() {
        GameConfiguration.PlayButtonSound();
        UIManager.Instance.GoToScreen(UIScreenType.LevelSelection);      
    }

    /// <summary>
    /// Writes "LoadGame" as the game type for later readers of gameTypeKey.
    /// </summary>
    void OnLoadSaveGame() {
        GameConfiguration.SetStringGameKeyValue(GameConfiguration.gameTypeKey, "LoadGame");
    }

    void OnNewGame() {
        GameConfiguration.SetStringGameKeyValue(GameConfiguration.gameTypeKey, "NewGame");
    }

    /// <summary>
    /// Removes the stored heliMission progress before marking the game type as a new game.
    /// </summary>
    void OnNewGameDeleteSaveData() {
        PlayerPrefs.DeleteKey(GameConfiguration.heliMission);
        PlayerPrefs.DeleteKey(GameConfiguration.heliMission);
        GameConfiguration.SetStringGameKeyValue(GameConfiguration.gameTypeKey, "NewGame");
    }

    void Start() {
        InitUnlockAllStatus();

        // Sets FirstTimeDailyBonus to 1 only while it reads 0; once it is set, later starts leave
        // it alone.
        if (GameConfiguration.GetIntegerGameKeyValue("FirstTimeDailyBonus").Equals(0)) {
            GameConfiguration.SetIntegerGameKeyValue("FirstTimeDailyBonus", 1);
        }
    }

    void OnUnlockAll() {
        GameConfiguration.PlayButtonSound();
    }

    /// <summary>
    /// Handles a purchase result by product id, and only "unlock_all" does anything. It sets the
    /// unlock and no-ads flags, credits 10000 cash and 300 gold, and shows the confirmation half a
    /// second later.
    /// </summary>
    private void PurchaseCallBack(string str) {
        if (str.Equals("unlock_all")) {
            GameConfiguration.SetIntegerGameKeyValue("unlock_all", 1);
            GameConfiguration.SetIntegerGameKeyValue("remove_ads", 1);
            GameConfiguration.SetVariableIntegerGameKeyValue(GameConfiguration.gameCashKey, 10000);
            GameConfiguration.SetVariableIntegerGameKeyValue(GameConfiguration.gameGoldKey, 300);
            Invoke("DelayUA", 0.5f);
        }
    }

    private void DelayUA() {
        UIManager.Instance.ShowPopup(PopupInEffects.Top, UIPopupType.OneButtonPopup, "Congratulations", "You have successfully purchased Unlock All pack.", new KeyValuePair<string, System.Action>("OK", OnNo));
    }

    private void InitUnlockAllStatus() {
        if (GameConfiguration.GetIntegerGameKeyValue("unlock_all").Equals(1)) {

        }
    }

    void OnBuyUnLockAll() {
        GameConfiguration.PlayButtonSound();
    }


    /// <summary>
    /// The first launch only sets isPlayedOnce. Every later launch shows the rate-us popup, on the
    /// first UIMain found, until isRated is set.
    /// </summary>
    void Defaultpopup() {
        if (PlayerPrefs.GetInt(isPlayedOnce, 0) == 1) {
            if (PlayerPrefs.GetInt(isRated, 0) == 0) {
                FindObjectOfType<UIMain>().OnRateUs();
            }
        } else {
            PlayerPrefs.SetInt(isPlayedOnce, 1);
        }
    }

    /// <summary>
    /// Counts calls in memory while the game is unrated. With displayPopupAfter at 3, calls 1 to 3
    /// do nothing, and call 4 shows the prompt and resets the count to 0, so the prompt repeats
    /// every fourth call. The count also starts from 0 again with each new instance.
    /// </summary>
    public void CheckRateUS() {
        if (PlayerPrefs.GetInt(isRated, 0) == 0) {
            rateUScount++;
            if (rateUScount > displayPopupAfter) {
                rateUScount = 0;
                FindObjectOfType<UIMain>().OnRateUs();
            }
        }
    }

    /// <summary>
    /// A persisted flag checked by Defaultpopup and CheckRateUS; nothing in this class clears it.
    /// </summary>
    public void SetGameAsRated() {
        PlayerPrefs.SetInt(isRated, 1);
    }
}
