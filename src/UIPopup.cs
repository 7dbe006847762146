/*
 * One reusable dialog with up to two buttons. A Show overload fills the title, description and
 * button labels from the key/value pairs, and wires each button to its action after ResetPopup
 * removes the previous listeners. The plain overload grows the dialog by scale each frame in
 * Update. The effect overload sets scale to full at once and lets UIElementAnimationController
 * slide it in from a canvas edge. Dismiss shrinks the dialog through the same scale animation, and
 * reaching zero resets the buttons for the next use.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
/// <summary>
/// The edge that the effect overload of Show slides the popup in from.
/// </summary>
public enum PopupInEffects
{
    Left,
    Right,
    Top,
    Bottom
}
public class UIPopup : MonoBehaviour
{
    [HideInInspector]
    [SerializeField]
    private bool visibility = true;

    private bool isScaling = false;
    private float targetScale;
    private float currentScale = 0;
    private float currentVelocity = 0;
    private float timeToScale = 0.15f;
    private CanvasGroup canvasGroup;
    private Text title;
    private Text description;
    private Text button1Text;
    private Text button2Text;
    private Button button1;
    private Button button2;
    private GameObject buttons;
    private UIElementAnimationController uiCom;
    private AudioSource audioSource;

    /// <summary>
    /// Setting it only retargets the scale animation; Update then grows the dialog to 1 or shrinks
    /// it to 0 over later frames.
    /// </summary>
    public bool isVisible
    {
        get
        {
            return visibility;
        }
        set
        {
            visibility = value;
            if (value == true)
            {
                targetScale = 1;
            }
            else
            {
                targetScale = 0;
            }
            isScaling = true;
        }
    }
    /// <summary>
    /// Looks children up by fixed names, and each button's label must be its first child. A renamed
    /// child makes Find return null, and the next GetComponent call then throws.
    /// </summary>
    private void Awake()
    {
        canvasGroup = transform.GetComponent<CanvasGroup>();
        title = transform.Find("Title").GetComponent<Text>();
        description = transform.Find("Description").GetComponent<Text>();     
        buttons = transform.Find("Buttons").gameObject;   
        button1 = buttons.transform.Find("Button1").GetComponent<Button>();
        button2 = buttons.transform.Find("Button2").GetComponent<Button>();
        button1Text = button1.transform.GetChild(0).GetComponent<Text>();
        button2Text = button2.transform.GetChild(0).GetComponent<Text>();
        uiCom = GetComponent<UIElementAnimationController>();
        audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (isScaling)
        {
            ScaleAnimation();
        }
    }

    private void ScaleAnimation()
    {
        // Damps from the current x scale toward targetScale with about 0.15 s of smoothing; alpha
        // follows scale, so the dialog fades as it shrinks.
        currentScale = Mathf.SmoothDamp(transform.localScale.x, targetScale, ref currentVelocity, timeToScale);
        transform.localScale = new Vector3(currentScale, currentScale, currentScale);
        canvasGroup.alpha = currentScale;
        // Within 0.01 of the target it snaps exactly and stops animating, and a finished shrink
        // also clears the buttons; e.g. a scale of 0.995 heading to 1 snaps to 1.
        if (IsApproximately(transform.localScale.x, targetScale, 0.01f))
        {
            transform.localScale = new Vector3(targetScale, targetScale, targetScale);
            canvasGroup.alpha = targetScale;
            isScaling = false;
            if(targetScale == 0)
            {
                ResetPopup();
            }
        }
    }
    bool IsApproximately(float a, float b, float tolerance)
    {
        return Mathf.Abs(a - b) < tolerance;
    }

    /// <summary>
    /// Restores both buttons and the button row and drops all click listeners, so a previous
    /// dialog's actions cannot fire from the new one.
    /// </summary>
    private void ResetPopup()
    {
        buttons.SetActive(true);
        button1.gameObject.SetActive(true);
        button2.gameObject.SetActive(true);
        button1.onClick.RemoveAllListeners();
        button2.onClick.RemoveAllListeners();
    }

    public void Show(UIPopupType type, string title, string description, params KeyValuePair<string, Action>[] buttonparams)
    {
        ResetPopup();
        // OneButtonPopup needs at least one pair and hides the second button. TwoButtonPopup needs
        // two pairs, or the indexing throws. LoadingPopup hides the whole button row and reads no
        // pairs.
        if (type.Equals(UIPopupType.OneButtonPopup))
        {
            this.title.text = title;
            this.description.text = description;
            this.button1Text.text = buttonparams[0].Key;
            this.button1.onClick.AddListener(() =>
            {
                buttonparams[0].Value();
            });
            button2.gameObject.SetActive(false);
        }
        else if(type == UIPopupType.TwoButtonPopup)
        {
            this.title.text = title;
            this.description.text = description;
            this.button1Text.text = buttonparams[0].Key;
            this.button2Text.text = buttonparams[1].Key;
            this.button1.onClick.AddListener(() =>
            {
                buttonparams[0].Value();
            });
            this.button2.onClick.AddListener(() =>
            {
                buttonparams[1].Value();
            });
        }
        else if (type == UIPopupType.LoadingPopup)
        {
            this.title.text = title;
            this.description.text = description;
            this.buttons.SetActive(false);
        }
        targetScale = 1;
        isScaling = true;
        audioSource.Play();
    }

    public void Show(PopupInEffects effect, UIPopupType type, string title, string description, params KeyValuePair<string, Action>[] buttonparams)
    {
        ResetPopup();
        // Offsets come from the first Canvas found; with a 1080-wide canvas, Left starts the slide
        // at x = -1080, one full width off-screen.
        RectTransform canvasRect = FindObjectOfType<Canvas>().GetComponent<RectTransform>();
        switch (effect)
        {
            case PopupInEffects.Left:
                uiCom.SetStartPos(new Vector3(-canvasRect.sizeDelta.x, 0, 0));
                Debug.Log(canvasRect.anchoredPosition.x);
                break;
            case PopupInEffects.Right:
                uiCom.SetStartPos(new Vector3(canvasRect.sizeDelta.x, 0, 0));
                break;
            case PopupInEffects.Top:
                uiCom.SetStartPos(new Vector3(0, canvasRect.sizeDelta.y, 0));
                break;
            case PopupInEffects.Bottom:
                uiCom.SetStartPos(new Vector3(0, -canvasRect.sizeDelta.y, 0));
                break;
        }

        if (type.Equals(UIPopupType.OneButtonPopup))
        {
            this.title.text = title;
            this.description.text = description;
            this.button1Text.text = buttonparams[0].Key;
            this.button1.onClick.AddListener(() =>
            {
                buttonparams[0].Value();
            });
            button2.gameObject.SetActive(false);
        }
        else if (type == UIPopupType.TwoButtonPopup)
        {
            this.title.text = title;
            this.description.text = description;
            this.button1Text.text = buttonparams[0].Key;
            this.button2Text.text = buttonparams[1].Key;
            this.button1.onClick.AddListener(() =>
            {
                buttonparams[0].Value();
            });
            this.button2.onClick.AddListener(() =>
            {
                buttonparams[1].Value();
            });
        }
        else if (type == UIPopupType.LoadingPopup)
        {
            this.title.text = title;
            this.description.text = description;
            this.buttons.SetActive(false);
        }
        // Re-enabled here because Dismiss disables the controller.
        gameObject.GetComponent<UIElementAnimationController>().enabled = true;
        // Scale and alpha are set to 1 at once here, stopping a shrink still running; the slide is
        // left to the animation controller.
        transform.localScale = new Vector3(1, 1, 1);
        canvasGroup.alpha = 1;
        isScaling = false;
        audioSource.Play();
    }

    public void Dismiss()
    {
        // Stops the slide controller so the scale shrink alone hides the dialog; the listeners
        // stay until the shrink reaches zero and ResetPopup runs.
        uiCom.enabled = false;
        targetScale = 0;
        isScaling = true;
    }
}
