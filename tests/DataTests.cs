/*
 * Tests that player data written with DataStoreHandler.save survives a restart, that VelrovoSave
 * keeps its values across loads until its sign-in file is deleted, how StepupData eases a shown
 * number, and how text lines are looked up. NewStart wipes the save and the host before
 * initialising. Restart only re-runs the two Init calls, so whatever was saved before it is read
 * back.
 */
using UnityEngine;
using Xunit;

public class DataTests
{
	/// <summary>
	/// The save is replaced before the Init calls, so they load the new player's defaults checked
	/// at the top of the first test.
	/// </summary>
	private static void NewStart()
	{
		TestGame.NewSave();
		Host.Reset();
		GlobalData.Init();
		DataStoreHandler.Init();
	}

	// What MainHandlerMgr.Init does with the data at each start of the app.
	private static void Restart()
	{
		GlobalData.Init();
		DataStoreHandler.Init();
	}

	[Fact]
	public void NewPlayerDataIsSavedAndReadBackAtTheNextStart()
	{
		NewStart();
		Assert.Equal(0, GlobalData.getTutorialHandler().getState());
		Assert.Equal(PrefabManager.WEAPON.K_9, GlobalData.getWeaponHandler().getWeaponIDByOrderIndex(0));
		Assert.Equal(1, GlobalData.getWeaponHandler().getBringWeaponCount());
		Assert.Equal(0, GlobalData.getCardData().getCardListCount());
		Assert.Equal(0, GlobalData.getItemData().get(1));

		GlobalData.calCoinCount(1500);
		GlobalData.getItemData().calItemValue(1, 2);
		GlobalData.getItemData().plusItemValue(4, 3);
		GlobalData.getCardData().add(new CardDataUnit(CardDefine.CARD_ID.INVINCIBLE_1, 1, 0));
		GlobalData.getTutorialHandler().setNextState();
		GlobalData.getOptionData().getOptionData().setMusicOn(false);
		DataStoreHandler.save(null);

		// Made after the save, so Restart drops it and the coin count reads back as the saved
		// 1500.
		GlobalData.calCoinCount(100);
		Restart();

		Assert.Equal(1500, GlobalData.getCoinCount());
		Assert.Equal(2, GlobalData.getItemData().getLevel(1));
		Assert.Equal(3, GlobalData.getItemData().get(4));
		CardDataUnit card = GlobalData.getCardData().getCardDataByCardID(CardDefine.CARD_ID.INVINCIBLE_1);
		Assert.Equal(1, card.getClassLevel());
		Assert.Equal(1, card.getLevel());
		Assert.Equal(1, GlobalData.getTutorialHandler().getState());
		Assert.False(GlobalData.getOptionData().getOptionData().isMusicOn());
		Assert.True(GlobalData.getWeaponHandler().getWeaponDataByID(PrefabManager.WEAPON.K_9).isBring());
	}

	[Fact]
	public void VelrovoSaveKeepsConsentUuidTermsAndPlayCountAcrossStarts()
	{
		NewStart();
		VelrovoSave.loadFile();
		// Two starts, each a loadFile followed by addPlayCount, give the play count of 2 checked
		// below.
		VelrovoSave.addPlayCount();
		VelrovoSave.saveFile(VelrovoSave.INDEX.AGREE_GDPR, true);
		VelrovoSave.saveFile(VelrovoSave.INDEX.UUID, "uuid-1234");
		VelrovoSave.saveFile(VelrovoSave.INDEX.AGREE_TERMS, true);

		VelrovoSave.loadFile();
		VelrovoSave.addPlayCount();

		Assert.True(VelrovoSave.IsAgreeGEPR());
		Assert.Equal("uuid-1234", VelrovoSave.getUUID());
		Assert.True(VelrovoSave.IsAgreeTerms());
		Assert.False(VelrovoSave.IsEUCountry());
		Assert.Equal(2, VelrovoSave.GetPlayCount());

		// Deleting the sign-in file and loading again clears the UUID and resets the play count to
		// 0.
		VelrovoSave.deleteSignInFile();
		VelrovoSave.loadFile();
		Assert.Null(VelrovoSave.getUUID());
		Assert.Equal(0, VelrovoSave.GetPlayCount());
	}

	[Fact]
	public void StepupDataEasesTheShownValueToItsTarget()
	{
		StepupData data = new StepupData();
		data.stepup(100);
		long[] shown = new long[8];
		for (int i = 0; i < shown.Length; i++)
		{
			data.step();
			shown[i] = data.get();
		}
		Assert.Equal(new long[] { 50, 75, 87, 93, 96, 98, 99, 100 }, shown);

		// After set(10), a lower target of 9 is reached in a single step.
		data.set(10);
		data.stepup(9);
		data.step();
		Assert.Equal(9, data.get());
	}

	[Fact]
	public void TextLinesHaveTheirMarkersHandledAndMissingLinesAreEmpty()
	{
		NewStart();
		string source = MenuString.loadSourceText(6, 19);
		Assert.Contains("@", source);
		// The text after the first "@" goes through replaceText, which yields the two-line
		// message.
		string shown = MenuString.replaceText(StaticTools.subNextStrig(source, "@"));
		Assert.Equal("No weapon is brought into the game.\nChoose one on the weapon page.", shown);
		Assert.Equal("Do you want 4 more places in your deck?", StaticTools.subNextStrig(MenuString.loadSourceText(6, 21), "@@["));
		// Text (6, 22) holds the markers *00 and *01, filled here with the card name and the
		// price.
		Assert.Equal("Sell Gold for 1000 coins?", MenuString.loadText(6, 22).Replace("*00", CardDefine.getCardName(CardDefine.CARD_ID.GOLD_1)).Replace("*01", "1000"));
		// The count is formatted with a thousands separator, so 1500 is shown as 1,500.
		Assert.Equal("Coin x 1,500", MenuString.getAssetString(3, 1500));
		Assert.Equal("Do you want to go back to the main menu?", GameProcess.LoadText(18));
		Assert.Null(GameProcess.LoadText(99));

		// An id with no line yields an empty string, so Replace leaves it empty; an unknown
		// section does the same.
		string missing = MenuString.loadText(6, 99).Replace("%s", "Pixel Zombie Hunter");
		Assert.Equal("", missing);
		Assert.Equal("", StaticTools.subNextStrig(MenuString.loadSourceText(77, 0), "@@"));
	}
}
