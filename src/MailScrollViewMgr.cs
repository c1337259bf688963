using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists the gifts of the mail data, one cell each. A gift type is an asset type (2 diamond,
/// 3 coin) or ITEM_TYPE plus an item id. While a membership runs, each day of it puts that day's
/// gifts here once, counted by the membership receive count.
/// </summary>
public class MailScrollViewMgr : MonoBehaviour
{
	private const int ITEM_TYPE = 100;

	[SerializeField] private GameObject Cell = null;

	private List<GameObject> mCells = new List<GameObject> ();
	private int iReceivedCount = 0;

	public int GetReceivedCount ()
	{
		return iReceivedCount;
	}

	public void LoadData ()
	{
		receiveMembershipGift ();

		foreach (GameObject cell in mCells)
			Destroy (cell);
		mCells.Clear ();

		MailSaveData mail = GlobalData.getMailData ();
		for (int i = 0; i < mail.getCount (); i++) {
			int index = i;
			GameObject cell = Instantiate (Cell, Cell.transform.parent);
			cell.name = "Mail_" + i;
			cell.SetActive (true);
			MainHandlerMgr.GetTransformInChildren (cell, "Gift").GetComponent<Text> ().text = getGiftString (mail.getRewardType (i), mail.getRewardCount (i));
			MainHandlerMgr.GetTransformInChildren (cell, "ReceiveButton").GetComponent<Button> ().onClick.AddListener (() => receive (index));
			mCells.Add (cell);
		}
	}

	private void receive (int index)
	{
		GlobalData.getOptionData ().playEffect (MenuSound.SOUND.SOUND_ASSET);

		MailSaveData mail = GlobalData.getMailData ();
		int type = mail.getRewardType (index);
		int count = mail.getRewardCount (index);
		if (type == ItemDefine.DIAMOND)
			GlobalData.calDiamondCount (count);
		else if (type == ItemDefine.COIN)
			GlobalData.calCoinCount (count);
		else
			GlobalData.getItemData ().plusItemValue (type - ITEM_TYPE, count);

		mail.remove (index);
		iReceivedCount++;
		DataStoreHandler.save ();

		if (MainHandlerMgr.getInstance () != null)
			MainHandlerMgr.getInstance ().updateTopMenu ();

		LoadData ();
	}

	private static string getGiftString (int type, int count)
	{
		if (type < ITEM_TYPE)
			return MenuString.getAssetString (type, count);

		return MenuString.getItemName (type - ITEM_TYPE, 0) + " x " + count;
	}

	/// <summary>
	/// The membership started its length in days before it expires; each started day not yet
	/// received brings ChargeData's daily gifts.
	/// </summary>
	public static void receiveMembershipGift ()
	{
		long now = Times.getNowTime ();
		long expired = GlobalData.getMembershipExpiredDate ();
		if (expired <= now)
			return;

		int days = ChargeData.getSpecialDay (0);
		int due = (int)System.Math.Min (days, (now - (expired - days * Times.DAY)) / Times.DAY + 1);
		MailSaveData mail = GlobalData.getMailData ();
		for (int day = GlobalData.getMembershipReceiveCount (); day < due; day++) {
			mail.add (ItemDefine.DIAMOND, ChargeData.getSpecialDiamondDaily (0));
			mail.add (3, ChargeData.getSpecialCoinDaily (0));
			mail.add (ITEM_TYPE + 4, ChargeData.getSpecialGrenadeDaily (0));
			mail.add (ITEM_TYPE + 6, ChargeData.getSpecialMagazineDaily (0));
			mail.add (ITEM_TYPE + 9, ChargeData.getSpecialExpUpDaily (0));
			GlobalData.setMembershipReceiveCount (day + 1);
		}
		DataStoreHandler.save ();
	}
}
