/// <summary>
/// Holds the sprite sheet paths and sprite names under Resources/Sprites that are used with
/// SpriteSheetManager. The name methods build a name from their argument, so class level 2 gives
/// frame_2 and card id 5 gives card_5. The path methods ignore their argument and return one folder
/// for each kind. The load methods only register a sheet, so sprites still load one at a time on
/// first request. The remove methods drop a sheet's cached sprites, so later requests load them
/// again.
/// </summary>
public class SpriteMgr
{
	private const string PATH_ASSET = "Sprites/asset";
	private const string PATH_SOCIAL = "Sprites/social";
	private const string PATH_CARD = "Sprites/card";
	private const string PATH_PRESENT_CARD = "Sprites/present";

	public static string getAchievementButtonName() { return "achievement"; }
	public static string getAchievementButtonPath() { return PATH_SOCIAL; }
	public static string getLeaderboardButtonName() { return "leaderboard"; }
	public static string getLeaderboardButtonPath() { return PATH_SOCIAL; }

	public static string getCardBackName(int class_level) { return "back_" + class_level; }
	public static string getCardFrameName(int class_level) { return "frame_" + class_level; }
	public static string getCardFramePath(int class_level) { return PATH_CARD + "/frame"; }
	public static string getCardClassName(int class_level) { return "class_" + class_level; }
	public static string getCardClassPath(int class_level) { return PATH_CARD + "/class"; }
	public static string getCardContentName(CardDefine.CARD_ID card_id) { return "card_" + (int)card_id; }
	public static string getCardContentPath(CardDefine.CARD_ID card_id) { return PATH_CARD + "/content"; }

	public static string getMissionMarkPath() { return "Sprites/mission"; }

	public static void LoadAssetSprites() { SpriteSheetManager.Load(PATH_ASSET); }
	public static void RemoveAssetSprietes() { SpriteSheetManager.RemoveSpriteByPath(PATH_ASSET); }
	public static void LoadSocialSprites() { SpriteSheetManager.Load(PATH_SOCIAL); }
	public static void RemoveSocialSprietes() { SpriteSheetManager.RemoveSpriteByPath(PATH_SOCIAL); }
	public static void RemovePresentCardSprietes() { SpriteSheetManager.RemoveSpriteByPath(PATH_PRESENT_CARD); }
}
