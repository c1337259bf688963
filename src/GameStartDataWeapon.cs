/// <summary>
/// One brought weapon's stats for one game.
/// </summary>
public class GameStartDataWeapon
{
	public PrefabManager.WEAPON ID;
	public float Attack;
	public float ShootSpeed;
	public float Magazine;
	public float Reload;
	/// <summary>
	/// Starting bullet reserve; makeWeapon adds one Magazine to it when a magazine item is used and
	/// the reserve is not negative.
	/// </summary>
	public float BulletCount;
	public float Critical;
	public float Pierce;
	public float Accuracy;
	public float Multishot;
	/// <summary>
	/// The saved durability, which GameEndPacket lowers by one, not below 0, for a weapon that
	/// fired.
	/// </summary>
	public int Durability;

	public GameStartDataWeapon(PrefabManager.WEAPON id, float attack, float shoot_speed, float magazine, float reload, float bullet_count, float critical, float pierce, float accuracy, float multishot, int durability)
	{
		ID = id;
		Attack = attack;
		ShootSpeed = shoot_speed;
		Magazine = magazine;
		Reload = reload;
		BulletCount = bullet_count;
		Critical = critical;
		Pierce = pierce;
		Accuracy = accuracy;
		Multishot = multishot;
		Durability = durability;
	}
}
