/*
 * Drives the menu through simulated launches, clicks, key presses and frame steps, then checks the
 * screen text, fade alpha, popup transform and turntable angle. Every test starts from
 * Player.Launch. Host.Run or Host.Frame must advance time before a partial animation state can be
 * asserted.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NavigationTests : MenuTest
{
    [Fact]
    public void ScreensFadeAndBackFollowsTheHistory()
    {
        Player.Launch();
        Player.Click("Shop");
        // A tenth of a second into the transition, the main menu is only partly faded, so its
        // alpha lies strictly between 0 and 1.
        Host.Run(0.1f);
        Assert.InRange(Alpha("MainMenu"), 0.01f, 0.99f);
        Host.Run(1);
        Assert.StartsWith("== Store ==", Screen());
        Assert.Equal(0, Alpha("MainMenu"));
        Do("click Back");
        Assert.StartsWith("== MainMenu ==", Screen());
        Assert.Equal(1, Alpha("MainMenu"));

        // Back from weapon selection lands on level selection, which shows that Back pops one
        // history entry instead of jumping to the main menu.
        Do("click Play", "click Next", "click Back");
        Assert.StartsWith("== LevelSelection ==", Screen());
        // Done on Settings also returns to the main menu.
        Do("click Back", "click Settings", "click Done");
        Assert.StartsWith("== MainMenu ==", Screen());
    }

    [Fact]
    public void HistoryTakesNoRepeatAndBackWithoutHistoryDoesNothing()
    {
        Player.Launch();
        // With no history yet, GoBack leaves the main menu in place.
        UIManager.Instance.GoBack();
        Host.Run(1);
        Assert.StartsWith("== MainMenu ==", Screen());
        Do("click Shop");
        // Opening the store again while it is already shown must not add a second entry, so the
        // single Back below reaches the main menu.
        UIManager.Instance.GoToScreen(UIScreenType.Store);
        Host.Run(1);
        Do("click Back");
        Assert.StartsWith("== MainMenu ==", Screen());
        // History is empty again, so this GoBack changes nothing.
        UIManager.Instance.GoBack();
        Host.Run(1);
        Assert.StartsWith("== MainMenu ==", Screen());
    }

    [Fact]
    public void KeyCAddsAMillionOfEachAndKeyDRefreshesTheHeader()
    {
        Player.Launch();
        // Starting balances of 500 cash and 10 gold, plus a million each, give 1000500 and
        // 1000010.
        Do("key C");
        Assert.StartsWith("== MainMenu ==  cash 1000500  gold 1000010\n", Screen());
        // Writing the cash key directly leaves the header text stale until key D refreshes it.
        GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameCashKey, 3);
        Assert.StartsWith("== MainMenu ==  cash 1000500", Screen());
        Do("key D");
        Assert.StartsWith("== MainMenu ==  cash 3  gold 1000010\n", Screen());
    }

    [Fact]
    public void PopupsSlideInOrGrowAndDropTheirActionsWhenClosed()
    {
        Player.Launch();
        RectTransform popup = (RectTransform)Popup();
        // Each entry pairs a button with the side its popup enters from: Free Cash from the left
        // (-1, 0), Rate Us from the right, Remove Ads from the top and More Games from the bottom.
        // One frame in, the sign of the rounded position shows that side.
        var sides = new (string button, int x, int y)[] { ("Free Cash", -1, 0), ("Rate Us", 1, 0), ("Remove Ads", 0, 1), ("More Games", 0, -1) };
        foreach (var side in sides)
        {
            Player.Click(side.button);
            Host.Frame();
            Assert.Equal(side.x, Math.Sign(Math.Round(popup.anchoredPosition.x)));
            Assert.Equal(side.y, Math.Sign(Math.Round(popup.anchoredPosition.y)));
            Host.Run(1);
            // After a second the popup sits within one unit of the centre and the backdrop is
            // fully shown.
            Assert.InRange(popup.anchoredPosition.x * popup.anchoredPosition.x + popup.anchoredPosition.y * popup.anchoredPosition.y, 0, 1);
            Assert.Equal(1, Alpha("Backdrop"));
            Do("click No");
            Assert.Equal(0, popup.localScale.x);
            Assert.Equal(0, Alpha("Backdrop"));
        }
        // Invoking the first button of the closed popup must print no URL, because closing drops
        // its actions.
        Popup().Find("Buttons").Find("Button1").GetComponent<Button>().onClick.Invoke();
        Assert.DoesNotContain("Open URL", Output);

        Do("click Free Cash");
        Player.Click("No");
        // After 0.2 seconds of closing, the popup is mid-shrink when Privacy Policy is clicked and
        // opens a confirmation.
        Host.Run(0.2f);
        Assert.InRange(popup.localScale.x, 0.01f, 0.99f);
        Do("click Privacy Policy");
        Assert.Equal("Confirmation", PopupTitle());
        Do("click Yes");
        Assert.Contains("Open URL: https://example.com/privacy", Output);

        // Selecting the Sniper opens a popup that grows from zero to full scale within the second.
        Do("click Play", "click Next", "click Sniper");
        Player.Click("Select");
        Host.Run(0.06f);
        Assert.InRange(popup.localScale.x, 0.01f, 0.99f);
        Host.Run(1);
        Assert.Equal(1, popup.localScale.x);
    }

    [Fact]
    public void RotateTurnsByItsSpeedEachFrame()
    {
        Player.Launch();
        Do("click Play", "click Next");
        Transform turntable = GameObject.Find("Turntable").transform;
        float before = turntable.localEulerAngles.y;
        Host.Frame();
        // The turntable turns 2 degrees per frame. The modulo matches how Unity wraps Euler angles
        // into 0 to 360.
        Assert.Equal((before + 2) % 360, turntable.localEulerAngles.y, 3);
    }
}
