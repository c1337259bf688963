using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks whether to sell a card; the answer goes to the listener with this window's id.
/// </summary>
public class SellCardWindowMgr : MonoBehaviour
{
	[SerializeField]	private CardMgr Card;
	[SerializeField]	private Text MessageLabel;

	private int iWindowID;
	private YesNoWindowListener mListener;

	public void set(int window_id, CardDataUnit card_data, string message, YesNoWindowListener listener)
	{
		iWindowID			= window_id;
		mListener			= listener;
		MessageLabel.text	= message;
		Card.UpdateContent(card_data.getCardID(),card_data.getClassLevel(),card_data.getLevel());
	}
	public void onYesButtonClick()
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
		mListener.onYesClick(iWindowID);
	}
	public void onNoButtonClick()
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
		mListener.onNoClick(iWindowID);
	}
}
