using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the menu as a player would: launches it, takes the typed commands and tells what the
/// screen shows.
/// </summary>
public static class Player
{
    /// <summary>
    /// Each command but wait is followed by this much play, enough for the animations to settle.
    /// </summary>
    private const float SettleSeconds = 1f;

    public static void Launch()
    {
        MenuScene.Load();
        // The rate-us popup may open one second in; it settles in the second.
        Host.Run(2 * SettleSeconds);
    }

    /// <summary>
    /// click NAME, key C, slide NAME VALUE or wait SECONDS.
    /// </summary>
    public static void Do(string command)
    {
        string[] words = command.Trim().Split(' ');
        string argument = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "click":
                Click(argument);
                break;
            case "key":
                Host.Press((KeyCode)Enum.Parse(typeof(KeyCode), argument, true));
                break;
            case "slide":
                string name = string.Join(" ", words.Skip(1).Take(words.Length - 2));
                Canvas().GetComponentsBelow<Slider>().First(s => s.name == name).value = float.Parse(words.Last(), CultureInfo.InvariantCulture);
                break;
            case "wait":
                Host.Run(float.Parse(argument, CultureInfo.InvariantCulture));
                return;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
        Host.Run(SettleSeconds);
    }

    /// <summary>
    /// Clicks a clickable button named by its object, else one with that text on it.
    /// </summary>
    public static void Click(string name)
    {
        Button button = Buttons().FirstOrDefault(b => b.name == name && IsClickable(b))
            ?? Buttons().FirstOrDefault(b => b.transform.GetComponentsBelow<Text>().Any(t => t.text == name) && IsClickable(b));
        if (button == null)
        {
            throw new ArgumentException("no button to click named " + name);
        }
        button.onClick.Invoke();
    }

    /// <summary>
    /// The screen showing, the header, that screen's buttons and texts, the weapon showcase when it
    /// shows and the popup when one is open.
    /// </summary>
    public static string Describe()
    {
        var lines = new StringBuilder();
        UIScreen screen = Canvas().GetComponentsBelow<UIScreen>().First(s => s.isVisible);
        lines.AppendLine("== " + screen.screenID + " ==  cash " + GameObject.Find("CashValue").GetComponent<Text>().text
            + "  gold " + GameObject.Find("GoldValue").GetComponent<Text>().text
            + (GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().mute ? "  (camera muted)" : ""));
        DescribeBelow(screen.transform, lines);
        GameObject showcase = GameObject.Find("WeaponShowcase");
        if (showcase != null)
        {
            Transform turntable = showcase.transform.GetChild(0);
            string models = string.Join(", ", turntable.Cast<Transform>().Where(m => m.gameObject.activeSelf).Select(m => m.name));
            lines.AppendLine(string.Format(CultureInfo.InvariantCulture, "  showcase: {0} (alpha {1:0.##}, turned {2:0} degrees)",
                models, showcase.GetComponent<CanvasGroup>().alpha, turntable.localEulerAngles.y));
        }
        if (IsPopupOpen())
        {
            lines.AppendLine("  popup:");
            DescribeBelow(Popup(), lines);
        }
        return lines.ToString();
    }

    private static void DescribeBelow(Transform parent, StringBuilder lines)
    {
        foreach (Transform child in parent)
        {
            if (!child.gameObject.activeInHierarchy)
            {
                continue;
            }
            Button button = child.GetComponent<Button>();
            Image image = child.GetComponent<Image>();
            if (button != null)
            {
                string flags = string.Concat(child.Cast<Transform>().Where(c => c.gameObject.activeInHierarchy && c.GetComponent<Image>() != null && c.GetComponent<Image>().enabled).Select(c => " [" + c.name + "]"));
                string sprite = Label(button) == child.name && button.image.sprite != null ? " {" + button.image.sprite.name + "}" : "";
                lines.AppendLine("  button " + Label(button) + sprite + flags + (IsClickable(button) ? "" : " (off)"));
                continue;
            }
            if (child.GetComponent<Text>() != null)
            {
                lines.AppendLine("  " + child.name + ": " + child.GetComponent<Text>().text);
            }
            else if (child.GetComponent<Slider>() != null)
            {
                lines.AppendLine("  " + child.name + ": " + child.GetComponent<Slider>().value.ToString(CultureInfo.InvariantCulture));
            }
            else if (image != null && image.enabled)
            {
                lines.AppendLine("  " + child.name + ": " + (image.sprite != null ? image.sprite.name : "filled " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture)));
            }
            DescribeBelow(child, lines);
        }
    }

    /// <summary>
    /// The texts on a button, or its name when it has none.
    /// </summary>
    private static string Label(Button button)
    {
        string texts = string.Join(" | ", button.transform.GetComponentsBelow<Text>().Select(t => t.text));
        return texts.Length > 0 ? texts : button.name;
    }

    /// <summary>
    /// Active, interactable and seen: no CanvasGroup above it is transparent or lets clicks through;
    /// while the popup's backdrop shows, only the popup takes clicks.
    /// </summary>
    public static bool IsClickable(Button button)
    {
        bool seen = true;
        bool inPopup = false;
        for (Transform t = button.transform; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            seen &= group == null || (group.alpha > 0 && group.blocksRaycasts);
            inPopup |= t == Popup();
        }
        return button.gameObject.activeInHierarchy && button.interactable && seen && (inPopup || GameObject.Find("Backdrop").GetComponent<CanvasGroup>().alpha == 0);
    }

    public static bool IsPopupOpen()
    {
        return Popup().GetComponent<CanvasGroup>().alpha > 0;
    }

    private static Transform Popup()
    {
        return GameObject.Find("Popup").transform;
    }

    private static Transform Canvas()
    {
        return GameObject.Find("Canvas").transform;
    }

    private static IEnumerable<Button> Buttons()
    {
        return Canvas().GetComponentsBelow<Button>();
    }

    /// <summary>
    /// The components of that type on the objects below, active or not, in scene order.
    /// </summary>
    private static IEnumerable<T> GetComponentsBelow<T>(this Transform parent)
    {
        foreach (Transform child in parent)
        {
            T component = child.GetComponent<T>();
            if (component != null)
            {
                yield return component;
            }
            foreach (T below in child.GetComponentsBelow<T>())
            {
                yield return below;
            }
        }
    }
}
