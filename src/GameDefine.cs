public class GameDefine
{
	/// <summary>
	/// NONE (0) means no game was played.
	/// </summary>
	public enum GAMETYPE
	{
		NONE = 0,
		STAGE,
		SURVIVAL,
		BOSS,
		PVP,
	}
}
