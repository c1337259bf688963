using UnityEngine;

/// <summary>
/// One deck cell: a card or an empty place. A tap on a card, or on any cell while a card window
/// is open, goes to the list's clickCard.
/// </summary>
public class CardDeckCellMgr : TableViewCell<CardDeckCellData>
{
	public float CELL_WIDTH		= 170.0f;
	public float CELL_HEIGHT	= 240.0f;

	[SerializeField]	private CardMgr Card;

	private CardDeckCellData mCellData;

	public override void UpdateContent(CardDeckCellData itemData)
	{
		mCellData		= itemData;
		Card.gameObject.SetActive(itemData.isEmpty == false);
		if(itemData.isEmpty == false)
		{
			CardDataUnit card_data	= GlobalData.getCardData().getCardDataByCardID(itemData.iCardID);
			Card.UpdateContent(itemData.iCardID,card_data.getClassLevel(),card_data.getLevel());
			Card.setDark(itemData.isDark);
		}
	}
	public void onCellClick()
	{
		if(mCellData.isEmpty == false || mCellData.isDark)
		{
			GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
			GetComponentInParent<CardDeckScrollViewMgr>().clickCard(mCellData.iIndex);
		}
	}
}
