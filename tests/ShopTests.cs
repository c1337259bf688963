/*
 * Drives the menu scene by tapping named objects to check the item page and the shop. Each test
 * starts from a new save on the main menu with a set coin and diamond balance, taps through
 * screens, and checks labels, toggles, spawned windows and GlobalData balances. ToMainMenu must
 * run first, because it creates the save and sets the balances. OpenShop and BackToMainMenu expect
 * the main menu or the shop to be up already.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The item page and the shop, from the main menu.
public class ShopTests
{
	/// <summary>
	/// An object counts as shown when Host.Find returns it by name, so every negative Active assert
	/// means that lookup came back null.
	/// </summary>
	private static bool Active(string name) => Host.Find(name) != null;

	/// <summary>
	/// If the object is missing, calling GetComponent on the null result throws, so the test fails
	/// instead of reading a text.
	/// </summary>
	private static string Text(string name) => Host.Find(name).GetComponent<Text>().text;

	private static void Tap(string name)
	{
		// The name is passed as the assert message, so a missed tap reports which button was
		// absent.
		Assert.True(Host.Tap(name), name);
		// Two steps let the tap's handler run and any window it opens appear before the caller
		// checks the screen.
		Host.Step(2);
	}

	private static void ToMainMenu(int coins, int diamonds)
	{
		TestGame.NewSave();
		TestGame.Start("Menu");
		// This allows up to 20 one-second rounds. Each round tries to close whatever popup is up
		// and press the title's start button, and stops once the shop button shows. The assert
		// after the loop fails the test if it never shows.
		for (int i = 0; i < 20 && !Active("ShopButton"); i++)
		{
			Host.Seconds(1);
			// Tap results are not asserted here, since in any round either button may be absent.
			Host.Tap("CloseButton");
			Host.Tap("TitleStartButton");
		}
		Assert.True(Active("ShopButton"));
		Host.Seconds(1);
		// Tests read these as the exact starting balances. For example, 2000 coins minus the 1500
		// grenade price leaves the asserted 500.
		GlobalData.calCoinCount(coins);
		GlobalData.calDiamondCount(diamonds);
	}

	private static void BackToMainMenu()
	{
		Tap("BackButton");
		// It checks three main-menu parts and not only the root, so a menu that came back only
		// partly fails.
		Assert.True(Active("MainMenu(Clone)"));
		Assert.True(Active("LevelBar"));
		Assert.True(Active("MailButton"));
	}

	// The first shop visit pops the special window; closed, the shop is left on the tab asked for.
	private static void OpenShop(string tab)
	{
		Tap("ShopButton");
		// The special window shows about a second after entering the shop, so the wait comes
		// before BackButton closes it.
		Host.Seconds(1);
		Tap("BackButton");
		Tap(tab);
	}

	[Fact]
	public void ItemPageSelectsAndBuysACountItem()
	{
		ToMainMenu(2000, 0);
		Tap("StageButton");
		Assert.Equal("STAGE", Text("GameButtonLabel"));
		Assert.Equal("Health", Text("ItemNameLabel"));

		// Selecting the grenade fills the item panel with its name, title and price, and turns off
		// the health toggle that was selected first.
		Tap("GrenadeItemButton");
		Assert.Equal("Grenade", Text("ItemNameLabel"));
		Assert.Equal("Area Attack", Text("TitleLabel"));
		Assert.Equal("x 1500", Text("PriceLabel"));
		Assert.NotNull(Host.Find("PriceIcon").GetComponent<Image>().sprite);
		Assert.True(Active("GrenadeItemButton(Clone)"));
		Assert.False(Host.Find("HealthItemButton").GetComponent<Toggle>().isOn);

		// Buying asks first. YesButton pays 1500 of the 2000 coins, leaving 500 and a count of 1
		// at item index 4.
		Tap("BuyButton");
		Tap("YesButton");
		Assert.Equal(1, GlobalData.getItemData().get(4));
		Assert.Equal(500, GlobalData.getCoinCount());
		Assert.Equal("1", Host.Find("GrenadeItemButton").GetComponentInChildren<Text>().text);
		Assert.True(Active("BuyEffect(Clone)"));
		// The buy effect and the coin label take time. After three seconds the label reads 500 and
		// the effect is gone.
		Host.Seconds(3);
		Assert.Equal("500", Text("CoinLabel"));
		Assert.False(Active("BuyEffect(Clone)"));

		// A fresh start on the same save shows the purchase was stored and not only held in
		// memory.
		TestGame.Start("Menu");
		Host.Step();
		Assert.Equal(1, GlobalData.getItemData().get(4));
		Assert.Equal(500, GlobalData.getCoinCount());
	}

	[Fact]
	public void TooFewCoinsShowsTheMessageAndYesOpensTheCoinShop()
	{
		ToMainMenu(100, 0);
		Tap("SurvivalButton");
		Assert.Equal("In survival the zombies never stop.", Text("TalkLabel"));
		// 100 coins is below the survival item's price, so the purchase stops at the shortage
		// message and neither item 1 nor the balance changes.
		Tap("BuyButton");
		Tap("YesButton");
		Assert.Equal(BuyItemPacket.MSG_SHORTAGE_COIN, Text("Message"));
		Assert.Equal(0, GlobalData.getItemData().get(1));
		Assert.Equal(100, GlobalData.getCoinCount());

		// Yes on the shortage message opens the shop on the coin tab, with the diamond tab hidden.
		Tap("YesButton");
		Assert.True(Active("ShopWindow(Clone)"));
		Assert.True(Host.Find("CoinTab").GetComponent<Toggle>().isOn);
		Assert.False(Active("DiamondTab"));
		Assert.True(Active("ShopCell_4"));
	}

	[Fact]
	public void UpgradingALevelItemRaisesLevelAndPriceUpToTheMax()
	{
		ToMainMenu(5000, 0);
		Tap("StageButton");
		Tap("PowerItemButton");
		Assert.Equal("x 1000", Text("PriceLabel"));
		// A level item costs 1000 at level 0 and 2000 at level 1. One purchase takes 5000 coins to
		// 4000 and item 2 to level 1.
		Tap("BuyButton");
		Tap("YesButton");
		Assert.Equal(1, GlobalData.getItemData().get(2));
		Assert.Equal(4000, GlobalData.getCoinCount());
		Assert.Equal("x 2000", Text("PriceLabel"));
		Assert.Equal("Lv.1", Host.Find("PowerItemButton").GetComponentInChildren<Text>().text);

		// This adds MAX_LEVEL to the level directly. Tapping another item and back refreshes the
		// panel, which then shows the max marker instead of a price. BuyButton then opens no
		// yes/no window and spends nothing.
		GlobalData.getItemData().plusItemValue(2, ItemDefine.MAX_LEVEL);
		Tap("HealthItemButton");
		Tap("PowerItemButton");
		Assert.True(Active("MaxLevel"));
		Assert.False(Active("PriceLabel"));
		Tap("BuyButton");
		Assert.False(Active("YesNoWindow(Clone)"));
		Assert.Equal(4000, GlobalData.getCoinCount());

		BackToMainMenu();
	}

	[Fact]
	public void CoinsBoughtWithDiamondsOrTheShortageMessage()
	{
		ToMainMenu(0, 1000);
		OpenShop("CoinTab");
		// Cell 1 asks about 55,000 coins. After Yes, the asserted balances are 60000 coins and 500
		// of the 1000 diamonds.
		Tap("ShopCell_1");
		Assert.Equal("Buy 55,000 Coin?", Text("Message"));
		Tap("YesButton");
		Assert.Equal(60000, GlobalData.getCoinCount());
		Assert.Equal(500, GlobalData.getDiamondCount());
		Assert.Equal("The coins have arrived.", Text("Message"));
		Host.Seconds(3);

		// Cell 2 costs more than the 500 diamonds left, so it shows the diamond shortage message.
		// Yes there switches the shop to the diamond tab, whose cell 0 reads FREE.
		Tap("ShopCell_2");
		Tap("YesButton");
		Assert.Equal(BuyItemPacket.MSG_SHORTAGE_DIAMOND, Text("Message"));
		Assert.Equal(500, GlobalData.getDiamondCount());
		Tap("YesButton");
		Assert.True(Host.Find("DiamondTab").GetComponent<Toggle>().isOn);
		Assert.False(Host.Find("CoinTab").GetComponent<Toggle>().isOn);
		Assert.Equal("FREE", Host.Find("ShopCell_0").GetComponentsInChildren<Text>()[1].text);
		Assert.True(Active("ShopCell_6"));

		Host.Seconds(3);
		BackToMainMenu();
		Assert.False(Active("ShopWindow(Clone)"));
	}

	[Fact]
	public void DiamondsFromTheStoreArriveOnlyWhenPaid()
	{
		ToMainMenu(0, 0);
		OpenShop("DiamondTab");
		// With InApp's answer left as it is, the store reports a cancel and no diamonds arrive.
		Tap("ShopCell_2");
		Assert.Equal("The purchase was cancelled.", Text("Message"));
		Assert.Equal(0, GlobalData.getDiamondCount());
		Host.Seconds(3);

		// Setting SUCCESS makes the next purchase pay, and cell 2 gives 600 diamonds.
		InApp.Answer = InApp.RESULT.SUCCESS;
		Tap("ShopCell_2");
		Assert.Equal(600, GlobalData.getDiamondCount());
		Assert.Equal("The diamonds have arrived.", Text("Message"));
	}

	[Fact]
	public void SpecialPackageFromTheStoreSetsTheMembership()
	{
		ToMainMenu(0, 0);
		Tap("ShopButton");
		// The special window is absent right after the tap and shows one second later.
		Assert.False(Active("SpecialWindow(Clone)"));
		Host.Seconds(1);
		Assert.True(Active("SpecialWindow(Clone)"));
		Tap("BuyButton");
		Assert.Equal("The purchase was cancelled.", Text("Message"));
		Assert.Equal(0, GlobalData.getMembershipExpiredDate());
		Host.Seconds(3);

		InApp.Answer = InApp.RESULT.SUCCESS;
		// A paid package closes the window and gives 500 diamonds. It also sets a membership
		// ending 14 to 15 days from now, counted in milliseconds, with a receive count of 0.
		Tap("BuyButton");
		Assert.False(Active("SpecialWindow(Clone)"));
		Assert.Equal("The special package is yours.", Text("Message"));
		Assert.Equal(500, GlobalData.getDiamondCount());
		Assert.Equal(0, GlobalData.getMembershipReceiveCount());
		Assert.InRange(GlobalData.getMembershipExpiredDate() - Times.getNowTime(), 14 * 86400000L, 15 * 86400000L);

		Host.Seconds(3);
		// While the membership runs, the special cell shows the days left instead of reopening the
		// window.
		Tap("SpecialCell_0");
		Assert.False(Active("SpecialWindow(Clone)"));
		Assert.Equal("Your special package still runs for 14 more days.", Text("Message"));
	}

	[Fact]
	public void NoSpecialPopupWhileTheMembershipRuns()
	{
		ToMainMenu(0, 0);
		// With a membership three days ahead, the shop skips the special popup but still lists its
		// cell.
		GlobalData.setMembershipExpiredDate(Times.getNowTime() + 3 * 86400000L);
		Tap("ShopButton");
		Host.Seconds(1);
		Assert.False(Active("SpecialWindow(Clone)"));
		Assert.True(Active("SpecialCell_0"));
	}

	[Fact]
	public void AdCellPaysOnSuccessOrSkipButNotOnFail()
	{
		ToMainMenu(0, 0);
		OpenShop("DiamondTab");
		// The first tap runs with the ad answer left as it is and pays nothing, while SKIP pays 3
		// diamonds.
		Tap("ShopCell_0");
		Assert.Equal(0, GlobalData.getDiamondCount());

		AdHandler.Answer = AdHandler.RESULT.SKIP;
		Tap("ShopCell_0");
		Assert.Equal(3, GlobalData.getDiamondCount());
	}
}
