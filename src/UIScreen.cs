/*
 * A fading UI screen. Setting isVisible picks an alpha target of 1 or 0, and Update then moves the
 * CanvasGroup alpha toward it with SmoothDamp, ending by running the callback given to Show or
 * Hide. Show and Hide also switch raycast blocking at once, before the fade ends, and raise OnShow
 * or OnHide. Awake wires each NavigationPair button to UIManager.GoToScreen and the back button to
 * UIManager.GoBack.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class UIScreen : MonoBehaviour
{
    [SerializeField]
    [HideInInspector]
    bool visibility = true;
    public bool isVisible
    {
        get { return visibility; }
        // The setter only records the target alpha and starts the fade; the alpha itself changes
        // over later frames in Update.
        set
        {
            this.visibility = value;
            if (value)
            {
                targetAlpha = 1;
            }
            else
            {
                targetAlpha = 0;
            }
            isFading = true;
        }
    }
    float timeToFade = .15f;

    bool isFading;
    float targetAlpha;
    /// <summary>
    /// SmoothDamp's velocity carries across frames and across fades, because it is never reset.
    /// </summary>
    float currentVelocity;

    CanvasGroup canvasGroup;

    System.Action _postFadeAction;

    public UIScreenType screenID;
    public List<NavigationPair> ButtonToScreenList;
    public Button backButton;
    public UnityEvent OnShow;
    public UnityEvent OnHide;

    private void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        BindButtonsToScreens();

        if (backButton != null)
        {
            backButton.onClick.AddListener(() =>
            {
                UIManager.Instance.GoBack();

            }
            );

            // A WeaponSelection screen with a back button also switches weapon selection off and
            // fades wsFade out when it wakes.
            if (screenID.Equals(UIScreenType.WeaponSelection))
            {
                UIManager.Instance.SetWeaponSelection(false);
                UIManager.Instance.wsFade.SetAlpha(0, 0.15f);
            }
        }
    }

    private void Update()
    {
        if (isFading)
        {
            FadeAnimation();
        }
    }

    void BindButtonsToScreens()
    {
        if (ButtonToScreenList.Count != 0)
        {
            for (int i = 0; i < ButtonToScreenList.Count; i++)
            {
                // Copying into a local gives each listener its own screen; capturing i would read
                // the loop's final value when the button is clicked.
                UIScreenType tempScreen = ButtonToScreenList[i].screen;
                ButtonToScreenList[i].button.onClick.AddListener(() => { UIManager.Instance.GoToScreen(tempScreen); });
            }
        }

    }

    void FadeAnimation()
    {
        canvasGroup.alpha = Mathf.SmoothDamp(canvasGroup.alpha, targetAlpha, ref currentVelocity, timeToFade);
        // Once the alpha is within 0.01 of the target it snaps to it, which ends the fade and runs
        // the callback once.
        if (IsApproximately(canvasGroup.alpha, targetAlpha, .01f))
        {
            canvasGroup.alpha = targetAlpha;
            isFading = false;
            if (_postFadeAction != null)
                _postFadeAction.Invoke();
        }
    }

    // animates show
    public void Show(Action postFadeAction = null)
    {
        isVisible = true;
        ToggleInteractivity(true);
        // A later Show or Hide replaces any callback still waiting on an unfinished fade.
        _postFadeAction = postFadeAction;
        OnShow.Invoke();
    }

    // animates hide
    public void Hide(Action postFadeAction = null)
    {
        isVisible = false;
        ToggleInteractivity(false);
        _postFadeAction = postFadeAction;
        OnHide.Invoke();
    }

    // toggles the interaction on CanvasGroup
    public void ToggleInteractivity(bool val)
    {
        canvasGroup.blocksRaycasts = val;
    }


    bool IsApproximately(float a, float b, float tolerance)
    {
        return Mathf.Abs(a - b) < tolerance;
    }
}

// Helper class
[System.Serializable]
public class NavigationPair
{
    public Button button;
    public UIScreenType screen;

    public NavigationPair()
    {
        button = null;
        screen = UIScreenType.MainMenu;
    }
}
