/*
 * Plays the main menu through Player as a player would. Each test launches the game, sends "click"
 * and "slide" commands through Do, and then checks the text from Describe, the open popup's title,
 * integers kept in PlayerPrefs and the lines that the sound, store, ad, analytics and URL code
 * print. MenuTest gives every test a fresh prefs file, an unpaid store and a ready video. Several
 * launches within one test therefore share saved values, as the cash of 7 and the Rate Us count
 * show.
 */
using Ads;
using Billing;
using UnityEngine;
using Xunit;

public class MainMenuTests : MenuTest
{
    [Fact]
    public void LaunchWritesTheDefaultsOnceAndShowsTheMainMenu()
    {
        Player.Launch();
        // The first launch writes the starting values that the header shows: 500 cash and 10 gold.
        Assert.StartsWith("== MainMenu ==  cash 500  gold 10\n", Screen());
        Assert.Equal(1, Int(GameConfiguration.gamePlayerLevelKey));
        Assert.Equal(0, Int(GameConfiguration.gameSoundKey));
        Assert.Equal("Your Name", GameConfiguration.GetStringGameKeyValue(GameConfiguration.gamePlayerNameKey));
        Assert.Equal(1, Int("FirstTimeDailyBonus"));
        Do("click Daily Bonus");
        // A sound key of 0 means sound on (see the Sound toggle below), so a button click plays
        // its sound.
        Assert.Contains("Sound: PlayButton plays", Output);

        // The relaunch shows 7 rather than 500, so the defaults are written only when no value
        // exists yet.
        GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameCashKey, 7);
        Player.Launch();
        Assert.StartsWith("== MainMenu ==  cash 7  gold 10\n", Screen());
    }

    [Fact]
    public void RateUsShowsFromTheSecondLaunchUntilTheGameIsRated()
    {
        Player.Launch();
        Assert.Null(PopupTitle());
        Player.Launch();
        Assert.Equal("Rate Us", PopupTitle());
        Do("click Yes");
        Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.example.menu", Output);
        // Answering Yes rates the game, which is why the third launch opens no popup. The Rate Us
        // button can still open it by hand.
        Assert.Null(PopupTitle());
        Do("click Rate Us");
        Assert.Equal("Rate Us", PopupTitle());
        Do("click No");
        Assert.Null(PopupTitle());

        Player.Launch();
        Assert.Null(PopupTitle());
    }

    [Fact]
    public void CheckRateUSShowsThePopupOnTheCallAfterDisplayPopupAfterUntilRated()
    {
        Player.Launch();
        UIMain main = Find<UIMain>();
        main.CheckRateUS();
        main.CheckRateUS();
        main.CheckRateUS();
        Assert.Null(PopupTitle());
        // Only the fourth call opens the popup. The title is read after Host.Run(1), 50 frames of
        // 0.02 s, so an opening that comes a little later is still seen.
        main.CheckRateUS();
        Host.Run(1);
        Assert.Equal("Rate Us", PopupTitle());
        Do("click No");

        // Once the game counts as rated, four more calls open nothing.
        main.SetGameAsRated();
        for (int i = 0; i < 4; i++)
        {
            main.CheckRateUS();
        }
        Host.Run(1);
        Assert.Null(PopupTitle());
    }

    [Fact]
    public void RemoveAdsAsksTheStoreAndGrantsOnlyWhenPaid()
    {
        Player.Launch();
        Do("click Remove Ads");
        Assert.Equal("Remove Ads", PopupTitle());
        Do("click Yes");
        // MenuTest makes the store answer unpaid, so Yes grants nothing, leaves remove_ads at 0
        // and closes the popup.
        Assert.Contains("Store: purchase of remove_ads not paid", Output);
        Assert.Equal(0, Int("remove_ads"));
        Assert.Null(PopupTitle());
        Do("click Remove Ads", "click No");
        Assert.Null(PopupTitle());

        Store.AnswersPaid = true;
        Do("click Remove Ads", "click Yes");
        Assert.Equal(1, Int("remove_ads"));
    }

    [Fact]
    public void PrivacyPolicyOpensTheAddressOnYesOnly()
    {
        Player.Launch();
        Do("click Privacy Policy");
        Assert.Contains("privacy policy", Screen());
        Do("click No");
        Assert.Null(PopupTitle());
        // No closes the popup without opening any address.
        Assert.DoesNotContain("Open URL", Output);
        Do("click Privacy Policy", "click Yes");
        Assert.Contains("Open URL: https://example.com/privacy", Output);
        Assert.Null(PopupTitle());
    }

    [Fact]
    public void MoreGamesOpensTheAddressOrSendsTheRefusal()
    {
        Player.Launch();
        Do("click More Games", "click Yes");
        Assert.Contains("Open URL: https://example.com/games", Output);
        // The refusal event is sent only on No, never after Yes.
        Assert.DoesNotContain("MoreAppRefuse", Output);
        Do("click More Games", "click No");
        Assert.Contains("Analytics: MoreAppRefuse", Output);
        Assert.Null(PopupTitle());
    }

    [Fact]
    public void SettingsToggleSoundAndKeepTheSensitivity()
    {
        Player.Launch();
        Do("click Settings");
        Assert.StartsWith("== Settings ==", Screen());
        Assert.Contains("Analytics: SettingsShown", Output);

        // Split gives one piece more than there are sounds. Turning sound off (key 1, camera
        // muted) must leave the count unchanged, and turning it on must raise it by exactly one.
        int sounds = Output.Split("PlayButton plays").Length;
        Do("click Sound");
        Assert.Equal(1, Int(GameConfiguration.gameSoundKey));
        Assert.Contains("button Sound {sound off}", Screen());
        Assert.True(GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().mute);
        Assert.Equal(sounds, Output.Split("PlayButton plays").Length);
        Do("click Sound");
        Assert.Equal(0, Int(GameConfiguration.gameSoundKey));
        Assert.Contains("button Sound {sound on}", Screen());
        Assert.Equal(sounds + 1, Output.Split("PlayButton plays").Length);

        Do("slide Sensitivity 0.6", "click Done");
        Assert.StartsWith("== MainMenu ==", Screen());
        Player.Launch();
        // The second launch opens Rate Us, so No dismisses it before Settings shows the 0.6 kept
        // from the first launch.
        Do("click No", "click Settings");
        Assert.Contains("Sensitivity: 0.6", Screen());
    }

    [Fact]
    public void FreeCashGivesOneHundredForAWatchedVideoOrSaysSorry()
    {
        Player.Launch();
        Do("click Free Cash", "click Yes");
        Assert.Contains("Ad network: rewarded video shown and watched", Output);
        // A watched video adds 100 to the starting 500, giving 600 on screen and in PlayerPrefs.
        Assert.StartsWith("== MainMenu ==  cash 600", Screen());
        Assert.Equal(600, Int(GameConfiguration.gameCashKey));

        // With no video ready, a Sorry popup opens and the cash stays at 600.
        AdNetwork.RewardedVideoReady = false;
        Do("click Free Cash");
        Assert.Equal("Sorry", PopupTitle());
        Do("click OK");
        Assert.Null(PopupTitle());
        Assert.Equal(600, Int(GameConfiguration.gameCashKey));
    }

    [Fact]
    public void ExitSendsTheEventAndAsks()
    {
        Player.Launch();
        Do("click Exit");
        Assert.Contains("Analytics: ExitShown", Output);
        Assert.Contains("Do you want to exit from game?", Screen());
        Do("click No");
        Assert.Null(PopupTitle());
    }
}
