/*
 * Exercises the store screen's tabs and packs. Packs paid with cash or gold change balances
 * directly, while chests go through a store stub whose answer decides the grant. Two tests reach
 * private members by reflection: one adds a category before the menu starts, and one feeds a
 * product id to the store's purchase callback.
 */
using System.Linq;
using Billing;
using UnityEngine;
using Xunit;

public class StoreTests : MenuTest
{
    [Fact]
    public void PacksAreBoughtWithCashGoldOrTheStore()
    {
        Player.Launch();
        Do("click CashHeader");
        Assert.StartsWith("== Store ==", Screen());
        // Cash Pack gives 1000 cash for 5 gold, while Cash Chest is priced in dollars.
        Assert.Contains("button Cash (off)\n  button Gold\n  button Cash Pack | + 1000 Cash | 5\n  button Cash Chest | + 10000 Cash | $0.99\n", Screen());

        // Two packs spend the 10 gold and add 2000 cash to the 500. A third click, with no gold
        // left, changes nothing.
        Do("click Cash Pack", "click Cash Pack");
        Assert.Equal(0, Int(GameConfiguration.gameGoldKey));
        Assert.Equal(2500, Int(GameConfiguration.gameCashKey));
        Do("click Cash Pack");
        Assert.StartsWith("== Store ==  cash 2500  gold 0\n", Screen());

        Do("click Gold");
        Assert.Contains("button Gold (off)\n  button Gold Pack | + 20 Gold | 200\n", Screen());
        Do("click Gold Chest");
        Assert.Contains("Store: purchase of gold_chest not paid", Output);
        Assert.Equal(0, Int(GameConfiguration.gameGoldKey));

        // Once the store answers paid, Gold Chest adds 500 gold and shows a Congratulations popup.
        Store.AnswersPaid = true;
        Do("click Gold Chest");
        Assert.Equal("Congratulations", PopupTitle());
        Assert.Contains("gold 500\n", Screen());
        // GoldHeader opens the store on the Gold tab.
        Do("click OK", "click Back", "click GoldHeader");
        Assert.Contains("button Gold (off)\n  button Gold Pack", Screen());

        // After the store is hidden directly, CashHeader must still open it.
        UIManager.Instance.HideScreen(UIScreenType.Store);
        Do("click CashHeader");
        Assert.StartsWith("== Store ==", Screen());
    }

    [Fact]
    public void ATabWithoutAPanelShowsTheFirstPanel()
    {
        MenuScene.Load();
        UIStore store = Find<UIStore>();
        StoreCategory[] categories = Field<StoreCategory[]>(store, "mainCategories");
        typeof(UIStore).GetField("mainCategories", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .SetValue(store, categories.Append(new StoreCategory { category = "Energy" }).ToArray());
        Host.Run(2);
        Do("click GoldHeader");
        // Category 2 is Energy. Its tab is highlighted while the first panel, starting with Cash
        // Pack, is shown.
        store.GotoCategory(2);
        Host.Run(1);
        Assert.Contains("button Energy (off)\n  button Cash Pack", Screen());
    }

    [Fact]
    public void AStoreAnswerForAnotherProductGrantsNothing()
    {
        Player.Launch();
        Do("click CashHeader", "click Cash Chest");
        var callBack = typeof(GameStoreManager).GetMethod("PurchaseCallBack", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        // An answer for gold_chest while cash_chest was bought grants nothing. Only the matching
        // id adds 10000 cash to the 500.
        callBack.Invoke(GameStoreManager.Instance, new object[] { "gold_chest" });
        Assert.Equal(500, Int(GameConfiguration.gameCashKey));
        Assert.Null(PopupTitle());
        callBack.Invoke(GameStoreManager.Instance, new object[] { "cash_chest" });
        Assert.Equal(10500, Int(GameConfiguration.gameCashKey));
    }
}
