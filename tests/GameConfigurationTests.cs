/*
 * Checks that a relative change stops a stored integer at zero (3 then -5 stores 0, then +4 stores
 * 4) and that a missing string key reads as the text "null", not as null.
 */
using Xunit;

public class GameConfigurationTests : MenuTest
{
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
