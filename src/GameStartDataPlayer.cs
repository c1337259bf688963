/// <summary>
/// The player's stats for one game; bullet_count is the bullet time count.
/// </summary>
public class GameStartDataPlayer
{
	public string Name;
	public PrefabManager.PLAYER PlayerID;
	public float Attack;
	public float Defense;
	/// <summary>
	/// Built from the menu, this is 3000 raised by 1% per health item level, so level 50 gives
	/// 4500.
	/// </summary>
	public float Stamina;
	public float Recovery;
	public float Resistance;
	public float Critical;
	public float Pierce;
	/// <summary>
	/// Percent added to the exp a game's score gives: with ExpUp 50, a score of 1000 becomes 1500
	/// exp in GameEndPacket.
	/// </summary>
	public float ExpUp;
	public float PointUp;
	/// <summary>
	/// Grenades, bullet times and shields carried into the game, taken from saved items 4, 5 and 7.
	/// </summary>
	public int BombCount;
	public int BulletCount;
	public int ShieldCount;

	public GameStartDataPlayer(string name, PrefabManager.PLAYER player_id, float attack, float defense, float stamina, float recovery, float resistance, float critical, float pierce, float exp_up, float point_up, int bomb_count, int bullet_count, int shield_count)
	{
		Name = name;
		PlayerID = player_id;
		Attack = attack;
		Defense = defense;
		Stamina = stamina;
		Recovery = recovery;
		Resistance = resistance;
		Critical = critical;
		Pierce = pierce;
		ExpUp = exp_up;
		PointUp = point_up;
		BombCount = bomb_count;
		BulletCount = bullet_count;
		ShieldCount = shield_count;
	}
}
