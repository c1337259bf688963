/*
 * Checks that ChargeData.init builds 20 weapon level-up rows of 9 prices, that edit multiplies
 * every price by 3, and that release empties the tables until init runs again.
 */
using Xunit;

public class ChargeDataTests
{
	[Fact]
	public void InitTriplesTheWeaponLevelUpPricesThroughEdit()
	{
		ChargeData.init();
		int[,] before = new int[20, 9];
		for (int i = 0; i < 20; i++)
			for (int j = 0; j < 9; j++)
				before[i, j] = ChargeData.getWeaponLevelUp(i).getPrice(j);

		// After init alone this price is already 1600 × 3, so 4800.
		Assert.Equal(1600 * 3, before[0, 1]);

		ChargeData.edit();

		for (int i = 0; i < 20; i++)
			for (int j = 0; j < 9; j++)
				Assert.Equal(before[i, j] * 3, ChargeData.getWeaponLevelUp(i).getPrice(j));
		Assert.Null(ChargeData.getWeaponLevelUp(20));
		Assert.Null(ChargeData.getWeaponLevelUp(-1));

		// Released tables answer null until init() builds them again.
		ChargeData.release();
		Assert.Null(ChargeData.getWeaponLevelUp(0));
		// Built again because the tables are static and shared with other tests.
		ChargeData.init();
	}
}
