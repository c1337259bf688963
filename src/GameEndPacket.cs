// Applies a finished game (GameResultData) to the saved data and saves.
// Queue: 1 (done), the coins and the level points given.
public class GameEndPacket
{
	public GameEndPacket() { }

	public void send(GameDefine.GAMETYPE game_type, int area_index, int stage_index, DataQueue queue)
	{
		bool clear = GameResultData.mResultCode == GameResultData.RESULTCODE.GAMECLEAR;
		int coin = GameResultData.mCoin;
		int exp = (int) (GameResultData.mScore * (100 + GameStartData.mPlayer.ExpUp) / 100);
		GlobalData.calCoinCount(coin);
		GlobalData.calLevelPoint(exp);

		if (game_type == GameDefine.GAMETYPE.STAGE)
		{
			// A clear records the best rank and opens the next stage; a loss adds to the losing streak.
			StageDataUnit stage = GlobalData.getStageHandler().getStageData(area_index, stage_index);
			if (clear)
			{
				int rank = (int) GameResultData.mRank;
				stage.init(1, stage.getState() != 0 ? System.Math.Max(stage.getRank(), rank) : rank, stage.getPlayCount() + 1, 0);
			}
			else
			{
				stage.init(stage.getState(), stage.getRank(), stage.getPlayCount() + 1, stage.getLosingStreak() + 1);
			}
		}
		else if (game_type == GameDefine.GAMETYPE.BOSS && clear)
		{
			BossHandler boss = GlobalData.getBossHandler();
			boss.setBossLevel(boss.getBossLevel() + 1);
		}

		// Each weapon fired in the game wears by one.
		WeaponData[] weapons = GameResultData.mWeaponDataList;
		for (int i = 0; weapons != null && i < weapons.Length; i++)
		{
			WeaponDataUnit unit = GlobalData.getWeaponHandler().getWeaponDataByID(weapons[i].mWeaponIdx);
			if (unit != null && weapons[i].mShotCount > 0)
			{
				unit.setDurability(System.Math.Max(0, unit.getDurability() - 1));
			}
		}

		DataStoreHandler.save(null);

		queue.Add(1);
		queue.Add(coin);
		queue.Add(exp);
	}
}
