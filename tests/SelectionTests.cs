/*
 * Covers level choice, weapon choice and the loading screen, checking saved integer keys, the
 * balances in the header line and the Output log. Weapon tests start from 500 cash and 10 gold.
 * The store stub reports purchases as unpaid unless Store.AnswersPaid is set. One test edits a
 * weapon right after MenuScene.Load, before Host.Run lets the menu start.
 */
using System;
using Billing;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectionTests : MenuTest
{
    [Fact]
    public void LevelSelectionOpensUnlockedLevelsAndSavesTheClickedOne()
    {
        // Setting the Level 2 key to 1 unlocks that level. Level 3 has no key and stays disabled,
        // so clicking it is expected to throw.
        GameConfiguration.SetIntegerGameKeyValue("Level 2", 1);
        Player.Launch();
        Do("click Play");
        Assert.Contains("button Level 1 [Selected]\n  button Level 2\n  button Level 3 (off)\n", Screen());
        Assert.Throws<ArgumentException>(() => Do("click Level 3"));

        Do("click Level 2");
        // The clicked level number, 2, is stored under the selected-level key.
        Assert.Equal(2, Int(GameConfiguration.gameSelectedlevel));
        Assert.Contains("button Level 1\n  button Level 2 [Selected]\n", Screen());
        Do("click Next");
        Assert.StartsWith("== WeaponSelection ==", Screen());
        Assert.Contains("showcase: Pistol (alpha 1,", Screen());
    }

    [Fact]
    public void WeaponsAreViewedEquippedAndBought()
    {
        Player.Launch();
        Do("click Play", "click Next");
        Assert.Contains("button Pistol {Pistol} [Selected]\n  button Rifle {Rifle} [Locked]\n", Screen());
        Do("click Rifle");
        // The locked Rifle's panel shows its stats, a price of 300 in cash and a disabled Next
        // until the Rifle is bought.
        Assert.Contains("Name: Rifle\n  Damage: 35\n  Clip: 30\n  Range: 120\n  button 300\n  PriceIcon: cash\n  button Next (off)\n  showcase: Rifle ", Screen());

        // Select both buys and equips: Rifle becomes 1, the selected weapon index becomes 1, and
        // cash falls from 500 to 200.
        Do("click Select");
        Assert.Equal(1, Int("Rifle"));
        Assert.Equal(1, Int(GameConfiguration.gameSelectedWeapon));
        Assert.StartsWith("== WeaponSelection ==  cash 200  gold 10\n", Screen());
        Assert.Contains("button Rifle {Rifle} [Selected]\n", Screen());
        Assert.Contains("button Equipped (off)\n  button Next\n", Screen());

        // The Sniper costs more gold than the 10 held, so the popup offers a store purchase
        // instead.
        Do("click Sniper", "click Select");
        Assert.Equal("Sorry!", PopupTitle());
        Assert.Contains("enough Gold to purchase this weapon.\n Would you like to purchase this weapon for : $1.99 ?", Screen());
        // An unpaid store answer grants nothing and closes the popup.
        Do("click Purchase");
        Assert.Contains("Store: purchase of weapon_sniper not paid", Output);
        Assert.Equal(0, Int("Sniper"));
        Assert.Null(PopupTitle());
        Do("click Select", "click Cancel");
        Assert.Null(PopupTitle());
        Assert.Equal(10, Int(GameConfiguration.gameGoldKey));

        Do("click Pistol");
        Assert.Contains("button Equip\n  button Next (off)\n", Screen());
        // Re-equipping the owned Pistol sets the selected index to 0 and enables Next to the
        // loading screen.
        Do("click Select", "click Next");
        Assert.Equal(0, Int(GameConfiguration.gameSelectedWeapon));
        Assert.StartsWith("== Loading ==", Screen());
    }

    [Fact]
    public void GoldBuysAWeaponAndAnIAPWeaponIsChargedInGold()
    {
        MenuScene.Load();
        Weapon[] weapons = Field<Weapon[]>(Find<WeaponStore>(), "weapons");
        // The Sniper (index 2) is switched to IAP before Host.Run lets the menu start. The test
        // then expects it to be priced at 25 gold rather than in dollars.
        weapons[2].purchasingAttributes.purchaseType = PurchaseType.IAP;
        Host.Run(2);
        Do("click Play", "click Next", "click Sniper");
        Assert.Contains("button 25\n", Screen());
        Do("click Select");
        Assert.Contains("enough Gold", Screen());
        // Key C lifts gold to 1000010, so Select buys the Sniper for 25 and leaves 999985.
        Do("click Cancel", "key C", "click Select");
        Assert.Equal(1, Int("Sniper"));
        Assert.Equal(1000010 - 25, Int(GameConfiguration.gameGoldKey));
        Assert.Contains("gold 999985\n", Screen());
    }

    [Fact]
    public void AWeaponPaidByTheStoreIsOwnedAndEquipped()
    {
        Player.Launch();
        // A paid store answer grants and equips the Sniper (index 2) without touching the 10 gold.
        Store.AnswersPaid = true;
        Do("click Play", "click Next", "click Sniper", "click Select", "click Purchase");
        Assert.Equal(1, Int("Sniper"));
        Assert.Equal(2, Int(GameConfiguration.gameSelectedWeapon));
        Assert.Equal(10, Int(GameConfiguration.gameGoldKey));
    }

    [Fact]
    public void APriceEqualToTheBalanceBuysTheWeapon()
    {
        Player.Launch();
        // Cash of exactly 300 meets the Rifle's price of 300, so the purchase goes through and
        // leaves 0.
        GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameCashKey, 300);
        Do("click Play", "click Next", "click Rifle", "click Select");
        Assert.Equal(1, Int("Rifle"));
        Assert.Equal(0, Int(GameConfiguration.gameCashKey));
    }

    [Fact]
    public void LoadingStartsTheGamePlaySceneTwoSecondsAfterItOpens()
    {
        Player.Launch();
        // At 0.9 s the bar is still empty, at 1.4 s it is partly filled, and by 2.4 s the GamePlay
        // scene has loaded with the bar full.
        Do("click Play", "click Next", "click Next", "wait 0.9");
        Image bar = GameObject.Find("Bar").GetComponent<Image>();
        Assert.Equal(0, bar.fillAmount);
        Do("wait 0.5");
        Assert.InRange(bar.fillAmount, 0.1f, 0.89f);
        Assert.DoesNotContain("Scene GamePlay loaded", Output);
        Do("wait 1");
        Assert.Contains("Scene GamePlay loaded", Output);
        Assert.Equal(1, bar.fillAmount);
    }
}
