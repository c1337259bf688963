/// <summary>
/// Receives the deck window's close, sell and equip choices for a card.
/// </summary>
public interface DeckWindowListener
{
	void onClosebuttonClick();
	void onSellButtonClick(CardDefine.CARD_ID card_id);
	void onEquipButtonClick(CardDefine.CARD_ID card_id);
}
