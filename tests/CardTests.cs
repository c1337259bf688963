/*
 * Each test plays the card page or the lottery window through the test host. ToMenu sets up the
 * run: it starts a new save and waits for the title, runs the tutorial to its end, sets the
 * diamond count, adds the given cards and taps into the main menu. Each test then taps objects by
 * name and checks two things: the label texts the host finds in the scene, and the values read
 * back from GlobalData and the card save. Because every test shares these static stores, the tests
 * run one at a time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The card page (slots, deck, book) and the lottery window, reached from the main menu.
public class CardTests
{
	private static CardSaveData Cards => GlobalData.getCardData();

	private static string Text(string name) => Host.Find(name).GetComponent<Text>().text;

	private static string Text(string holder, string name) => MainHandlerMgr.GetTransformInChildren(Host.Find(holder), name).GetComponent<Text>().text;

	private static string CardName(string holder) => Text(holder, "Name");

	private static void Tap(string name)
	{
		// The object's name is the assertion message, so a failed tap reports which object was
		// missing. Step(2) runs after every tap, before the next lookup.
		Assert.True(Host.Tap(name), name);
		Host.Step(2);
	}

	// A player past the menu and card tutorials, on the main menu with these diamonds and cards.
	private static void ToMenu(int diamonds, int card_exp, params CardDefine.CARD_ID[] cards)
	{
		TestGame.NewSave();
		TestGame.Start("Menu");
		// This waits at most 600 steps for the title. If the title never shows, the tap below
		// fails on "TitleStartButton".
		for (int i = 0; i < 600 && Host.Find("TitleStartButton") == null; i++)
			Host.Step();
		TutorialHandler tutorial = GlobalData.getTutorialHandler();
		while (!tutorial.isTutorialEnd())
			tutorial.setNextState();
		tutorial.setTutorialCard(true);
		GlobalData.setRecvLoginReward(false);
		Cards.setAttendance(false);
		GlobalData.calDiamondCount(diamonds);
		foreach (CardDefine.CARD_ID card_id in cards)
			Cards.add(new CardDataUnit(card_id, 0, card_exp));
		Tap("TitleStartButton");
	}

	[Fact]
	public void LockedSlotsAskToPlayMoreAndTheNextOneIsBoughtWithDiamonds()
	{
		ToMenu(150, 0);
		Tap("CardButton");
		// The player has 150 diamonds and slot 1 costs 200, so the first purchase must fail.
		Assert.Equal("Diamond x 200", Text("SlotBoard_1", "PriceLabel"));

		Tap("SlotBoard_2");
		Assert.Contains("slot 2", Text("Message"));
		Host.Seconds(3);

		// Slot 1 is the next locked slot, so it offers a purchase. Slot 2 (checked above) only
		// shows a message naming itself.
		Tap("SlotBoard_1");
		Assert.Equal("Diamond x 200", Text("Icon"));
		Tap("YesButton");
		Assert.Equal(BuyItemPacket.MSG_SHORTAGE_DIAMOND, Text("Message"));
		Assert.Equal(1, Cards.getBoxSlotCount());
		Tap("NoButton");

		// This adds 100 diamonds, giving 250. The purchase of 200 then leaves 50 and raises the
		// slot count from 1 to 2.
		GlobalData.calDiamondCount(100);
		Tap("SlotBoard_1");
		Tap("YesButton");
		Assert.Equal(2, Cards.getBoxSlotCount());
		Assert.Equal(50, GlobalData.getDiamondCount());
		Assert.Equal("CARD DECK", Text("SlotBoard_1", "CardDeckLabel"));
		Assert.True(Host.Find("LockImage") != null);

		// Re-running both Init calls and reading the count again checks that the bought slot
		// survives a reload of the save data.
		GlobalData.Init();
		DataStoreHandler.Init();
		Assert.Equal(2, Cards.getBoxSlotCount());
	}

	[Fact]
	public void AnOpenSlotEquipsACardFromTheDeckAndUnequipsIt()
	{
		ToMenu(0, 0, CardDefine.CARD_ID.BOMBER_1, CardDefine.CARD_ID.SUPPLY_1);
		Tap("CardButton");
		Tap("SlotBoard_0");
		Assert.Equal("Slot No.1", Text("SlotNumberLabel"));
		// The two owned cards are counted against the 24 deck places. This 24 is the same count
		// that the deck purchase test raises to 28.
		Assert.Equal("2 / 24", Text("CardCountLabel"));
		Assert.Equal("Supply", CardName("DeckCell_1"));

		Tap("DeckCell_1");
		Assert.Equal("Supply", CardName("DeckWindow(Clone)"));
		Tap("EquipButton");
		Assert.Equal(CardDefine.CARD_ID.SUPPLY_1, Cards.getCardBoxID(0));
		Assert.Equal("Supply", CardName("CardDeck"));
		Assert.Equal("Bomber", CardName("DeckCell_0"));
		// Once Supply is equipped, DeckCell_1 stays in the list, but its Card child is inactive.
		Assert.False(MainHandlerMgr.GetTransformInChildren(Host.Find("DeckCell_1"), "Card").gameObject.activeSelf);

		Tap("CardSlotTab");
		Assert.Equal("Supply", CardName("SlotBoard_0"));

		Tap("SlotBoard_0");
		Tap("UnEquipButton");
		Assert.Equal(CardDefine.CARD_ID.NONE, Cards.getCardBoxID(0));
		Assert.Null(Host.Find("CardDeck").GetComponentInChildren<CardMgr>());
		Assert.Equal("Supply", CardName("DeckCell_1"));
	}

	[Fact]
	public void SellingPaysTheRefundAndEmptiesTheSlot()
	{
		ToMenu(0, 0, CardDefine.CARD_ID.BOMBER_1, CardDefine.CARD_ID.SUPPLY_1);
		Cards.add(new CardDataUnit(CardDefine.CARD_ID.GOLD_1, 1, 0));
		Cards.setCardBoxID(0, CardDefine.CARD_ID.BOMBER_1);
		Tap("CardButton");
		Tap("SlotBoard_0");
		Tap("SellButton");
		// The equipped Bomber sells for 1000 coins and frees slot 0.
		Assert.Equal("Sell Bomber for 1000 coins?", Text("Message"));
		Tap("SellYesButton");
		Assert.Equal(1000, GlobalData.getCoinCount());
		Assert.Null(Cards.getCardDataByCardID(CardDefine.CARD_ID.BOMBER_1));
		Assert.Equal(CardDefine.CARD_ID.NONE, Cards.getCardBoxID(0));
		Assert.Null(Host.Find("SellCardWindow(Clone)"));

		Tap("DeckCell_1");
		Tap("DeckSellButton");
		Tap("SellNoButton");
		Assert.Equal(2, Cards.getCardListCount());
		Tap("DeckCell_1");
		Tap("DeckSellButton");
		Tap("SellYesButton");
		// The Gold card then adds 2000, which brings the total to 3000.
		Assert.Equal(3000, GlobalData.getCoinCount());
		Assert.Null(Cards.getCardDataByCardID(CardDefine.CARD_ID.GOLD_1));
		Assert.Null(Host.Find("DeckWindow(Clone)"));

		// This sends the sell packet again for the Gold card, which is already sold. The first int
		// in the queue is 0 and the coins stay at 3000.
		DataQueue queue = new DataQueue(255);
		new SellCardPacket().send(CardDefine.CARD_ID.GOLD_1, queue);
		Assert.Equal(0, queue.GetInt());
		Assert.Equal(3000, GlobalData.getCoinCount());
	}

	[Fact]
	public void BuyingDeckSpaceAddsFourPlacesUpTo52()
	{
		ToMenu(150, 0);
		Tap("CardButton");
		Tap("CardDeckTab");
		Tap("PlusButton");
		Assert.Equal("Diamond x 100", Text("Icon"));
		Tap("YesButton");
		// Each purchase costs 100 diamonds and adds four places: 24 becomes 28 and 150 diamonds
		// become 50. A second purchase fails, because 50 is less than 100.
		Assert.Equal(28, Cards.getDeckSlotCount());
		Assert.Equal(50, GlobalData.getDiamondCount());
		Assert.Equal("0 / 28", Text("CardCountLabel"));

		Host.Seconds(3);
		Tap("PlusButton");
		Tap("YesButton");
		Assert.Equal(BuyItemPacket.MSG_SHORTAGE_DIAMOND, Text("Message"));
		Assert.Equal(28, Cards.getDeckSlotCount());
		Assert.Equal(50, GlobalData.getDiamondCount());

		// This starts from 50 places, where adding four would give 54. The packet reply reads 1
		// and the count is 52, the cap named in the test.
		Cards.setDeckSlotCount(50);
		DataQueue queue = new DataQueue(255);
		new BuyCardDeckSocketPacket().send(4, 2, 50, queue);
		Assert.Equal(1, queue.GetInt());
		Assert.Equal(52, Cards.getDeckSlotCount());
	}

	[Fact]
	public void ATicketDrawAddsANewCard()
	{
		ToMenu(0, 0);
		// With two tickets, one draw leaves one ticket. The draw also gives the player their first
		// card, at index 0.
		GlobalData.addCardTicketCount(2);
		Tap("LotteryButton");
		Assert.Equal("x 2", Text("TicketLabel"));
		Tap("TicketButton");
		Assert.Equal(1, GlobalData.getCardTicketCount());
		Assert.Equal("x 1", Text("TicketLabel"));
		Assert.Equal(1, Cards.getCardListCount());
		CardDataUnit card = Cards.getCardDataByIndex(0);
		Assert.Equal(CardDefine.getCardName(card.getCardID()), CardName("NewCard"));
		Tap("NewCardOKButton");
		Assert.Null(Host.Find("NewCardEvent"));

		Tap("BackButton");
		Assert.Null(Host.Find("LotteryWindow(Clone)"));
		// After leaving the lottery, the Mark child under the menu's LotteryButton is active.
		Assert.True(MainHandlerMgr.GetTransformInChildren(Host.Find("LotteryButton"), "Mark").gameObject.activeSelf);
	}

	[Fact]
	public void DrawingAnOwnedCardMergesItAndRaisesTheExpBar()
	{
		// All six cards start with 30 exp.
		ToMenu(0, 30, CardDefine.CARD_ID.INVINCIBLE_1, CardDefine.CARD_ID.BOMBER_1, CardDefine.CARD_ID.SUPPLY_1,
			CardDefine.CARD_ID.GOLD_1, CardDefine.CARD_ID.SNIPER_1, CardDefine.CARD_ID.TANK_BUSTER_1);
		GlobalData.calCoinCount(15000);
		Tap("LotteryButton");
		Tap("CoinButton");
		// A coin draw costs 10000. Since every card is already owned, the draw adds exp instead of
		// a new card, so the list stays at six.
		Assert.Equal(5000, GlobalData.getCoinCount());
		Assert.Equal(6, Cards.getCardListCount());
		CardDataUnit merged = null;
		for (int i = 0; i < 6; i++)
			if (Cards.getCardDataByIndex(i).getTotalExp() != 30)
				merged = Cards.getCardDataByIndex(i);
		// The merged card is the one whose exp is no longer 30. It now has 150, that is 30 plus
		// 120.
		Assert.Equal(150, merged.getTotalExp());
		Assert.Equal("EXP 42/120", Text("ExpLabel"));

		Host.Seconds(1);
		// After one second the label reads 30/120 and Card3 shows level 2. That matches 150 total
		// exp, minus 120 for the first level, leaving 30.
		Assert.Equal("EXP 30/120", Text("ExpLabel"));
		Assert.Equal("2", Text("Card3", "Level"));
		Assert.Contains("Gacha", Host.Played);
		Tap("LevelUpOKButton");
		Assert.Null(Host.Find("LevelUpEvent"));

		// The remaining 5000 coins are below the 10000 cost, so this second draw shows the
		// coin-shortage message and spends nothing.
		Tap("CoinButton");
		Assert.Equal(BuyItemPacket.MSG_SHORTAGE_COIN, Text("Message"));
		Assert.Equal(5000, GlobalData.getCoinCount());
	}
}
