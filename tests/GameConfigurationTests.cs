using UnityEngine;
using Xunit;

public class GameConfigurationTests : MenuTest
{
    private static void Launch()
    {
        Host.NewScene();
        new GameObject("PlayButton", typeof(AudioSource), typeof(GameConfiguration));
        Host.Frame();
    }

    [Fact]
    public void DefaultsAreWrittenOnTheFirstLaunchOnly()
    {
        Launch();
        Assert.Equal(500, Int(GameConfiguration.gameCashKey));
        Assert.Equal(10, Int(GameConfiguration.gameGoldKey));
        Assert.Equal("Your Name", GameConfiguration.GetStringGameKeyValue(GameConfiguration.gamePlayerNameKey));
        GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameCashKey, 7);

        Launch();
        Assert.Equal(7, Int(GameConfiguration.gameCashKey));
    }

    [Fact]
    public void AChangeThatWouldGoBelowZeroStoresZero()
    {
        GameConfiguration.SetIntegerGameKeyValue("coins", 3);
        GameConfiguration.SetVariableIntegerGameKeyValue("coins", -5);
        Assert.Equal(0, Int("coins"));
        GameConfiguration.SetVariableIntegerGameKeyValue("coins", 4);
        Assert.Equal(4, Int("coins"));
    }

    [Fact]
    public void AMissingStringKeyReadsNull()
    {
        Assert.Equal("null", GameConfiguration.GetStringGameKeyValue("missing"));
    }
}
