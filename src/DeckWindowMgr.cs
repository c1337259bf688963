/*
 * setCardData must run first, because it stores the card id and the listener. Each button then
 * plays the select sound and passes the card id on to that listener.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup beside a deck cell: shows the card and equips, sells or closes through the listener.
/// </summary>
public class DeckWindowMgr : MonoBehaviour
{
	[SerializeField]	private CardMgr Card;
	[SerializeField]	private Text ExplainLabel;

	private CardDefine.CARD_ID iCardID;
	private DeckWindowListener mListener;

	public void setCardData(CardDeckCellData cell_data, DeckWindowListener listener)
	{
		iCardID					= cell_data.iCardID;
		mListener				= listener;
		// Class and level come from the owned card's exp in the save data; they fill both the card
		// view and its text.
		CardDataUnit card_data	= GlobalData.getCardData().getCardDataByCardID(iCardID);
		Card.UpdateContent(iCardID,card_data.getClassLevel(),card_data.getLevel());
		ExplainLabel.text		= MenuString.getCardText(iCardID,card_data.getClassLevel(),card_data.getLevel());
	}
	public void onEquipButtonClick()
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
		// The window does not close itself; the listener decides what happens next.
		mListener.onEquipButtonClick(iCardID);
	}
	public void onSellButtonClick()
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
		mListener.onSellButtonClick(iCardID);
	}
	public void onCloseButtonClick()
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
		mListener.onClosebuttonClick();
	}
}
