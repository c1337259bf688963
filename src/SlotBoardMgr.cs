/*
 * Drives the view of one card slot: the card, deck label, lock image, explanation and price, each
 * shown or hidden by the caller through the setters. setSlotIndex also renames the object, for
 * example to SlotBoard_2 for index 2. onSlotClick reports that index to the listener, so
 * setSlotIndex and setCardSlotListener must both run before the slot is tapped.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One box slot of the card slot board; a tap tells the listener which slot it is.
/// </summary>
public class SlotBoardMgr : MonoBehaviour
{
	[SerializeField]	private CardMgr Card;
	[SerializeField]	private GameObject CardDeckLabel;
	[SerializeField]	private GameObject LockImage;
	[SerializeField]	private Text ExplainLabel;
	[SerializeField]	private Text PriceLabel;

	private int iSlotIndex;
	private CardSlotListener mListener;

	public void setSlotIndex(int index)
	{
		iSlotIndex			= index;
		gameObject.name		= "SlotBoard_" + index;
	}
	public void setCardSlotListener(CardSlotListener listener)
	{
		mListener			= listener;
	}
	public void setCard(CardDataUnit card_data)
	{
		// Shows the card view before filling it; nothing in this class hides it again.
		Card.gameObject.SetActive(true);
		Card.UpdateContent(card_data.getCardID(),card_data.getClassLevel(),card_data.getLevel());
	}
	public void setCardDeckLabelActive(bool state)
	{
		CardDeckLabel.SetActive(state);
	}
	public void setLockImageActive(bool state)
	{
		LockImage.SetActive(state);
	}
	public void setExplainActive(bool state)
	{
		ExplainLabel.gameObject.SetActive(state);
	}
	public void setExplainText(string text)
	{
		ExplainLabel.text	= text;
		// The one-argument form hides the price, while the two-argument form shows it with the
		// given text.
		PriceLabel.gameObject.SetActive(false);
	}
	public void setExplainText(string text, string price)
	{
		ExplainLabel.text	= text;
		PriceLabel.text		= price;
		PriceLabel.gameObject.SetActive(true);
	}
	public void onSlotClick()
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
		mListener.onCardSlotClick(iSlotIndex);
	}
}
