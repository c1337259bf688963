/*
 * Fills one card's visuals (background, art, frame, class badge, name, level, passive marker) from
 * a card id, a class level and a level. UpdateContent loads the needed sprite sheets through
 * LoadCardSprite before looking up sprites by name. For CARD_ID.NONE it leaves the card unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardMgr : MonoBehaviour
{
	[SerializeField]	private Image BackImage;
	[SerializeField]	private Image ContentImage;
	[SerializeField]	private Image FrameImage;
	[SerializeField]	private Image ClassImage;
	[SerializeField]	private Image PassiveImage;
	[SerializeField]	private Text NameLabel;
	[SerializeField]	private Text LevelLabel;
	[SerializeField]	private Image DarkImage;

	public void UpdateContent(CardDefine.CARD_ID card_id,int card_level,int level)
	{
		if(card_id != CardDefine.CARD_ID.NONE)
		{
			// The sheets must be loaded before the GetSpriteByName calls below can find their
			// sprites.
			LoadCardSprite(card_id,card_level);
			// card_level is used as the class level here; the background and frame both come from
			// the frame sheet.
			BackImage.sprite	= SpriteSheetManager.GetSpriteByName(SpriteMgr.getCardFramePath(card_level),SpriteMgr.getCardBackName(card_level));
			ContentImage.sprite	= SpriteSheetManager.GetSpriteByName(SpriteMgr.getCardContentPath(card_id),SpriteMgr.getCardContentName(card_id));
			FrameImage.sprite	= SpriteSheetManager.GetSpriteByName(SpriteMgr.getCardFramePath(card_level),SpriteMgr.getCardFrameName(card_level));
			ClassImage.sprite	= SpriteSheetManager.GetSpriteByName(SpriteMgr.getCardClassPath(card_level),SpriteMgr.getCardClassName(card_level));
			setLevel(level);
			NameLabel.text		= CardDefine.getCardName(card_id);
			// The passive icon shows only for cards with a possession effect.
			PassiveImage.gameObject.SetActive(CardDefine.isPossessionEffect(card_id));
			setDark(false);
		}
	}
	public void setDark(bool state)
	{
		DarkImage.gameObject.SetActive(state);
	}
	public void setLevel(int level)
	{
		LevelLabel.text		= level.ToString();
	}
	public void LoadCardSprite(CardDefine.CARD_ID card_id,int class_level)
	{
		SpriteSheetManager.Load(SpriteMgr.getCardClassPath(class_level));
		SpriteSheetManager.Load(SpriteMgr.getCardFramePath(class_level));
		SpriteSheetManager.Load(SpriteMgr.getCardContentPath(card_id));
	}
}
