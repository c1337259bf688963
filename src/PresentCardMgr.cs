using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One reward card: the reward type's picture from the present sheet and its count.
/// </summary>
public class PresentCardMgr : MonoBehaviour
{
	private const string PATH_PRESENT_CARD = "Sprites/present";

	[SerializeField] private Image IconImage;
	[SerializeField] private Text CountLabel;

	public void UpdateContent(int reward_type, int reward_count)
	{
		UpdateContent(reward_type, "x" + reward_count);
	}

	public void UpdateContent(int reward_type, string text)
	{
		IconImage.sprite = SpriteSheetManager.GetSpriteByName(PATH_PRESENT_CARD, reward_type.ToString());
		CountLabel.text = text;
	}
}
