/*
 * On start, builds one card view from CardPrefab for each real card id, filled from the save data.
 */
using System;
using UnityEngine;

/// <summary>
/// Card book board: every card that exists, owned ones as owned, the others dimmed.
/// </summary>
public class CardBookMgr : MonoBehaviour
{
	[SerializeField]	private GameObject CardPrefab;
	[SerializeField]	private Transform BookLayoutGroup;

	void Start()
	{
		CardSaveData save_data	= GlobalData.getCardData();
		foreach(CardDefine.CARD_ID card_id in Enum.GetValues(typeof(CardDefine.CARD_ID)))
		{
			// Enum.GetValues also yields NONE and LAST, which are skipped here.
			if(CardDefine.isDeleted(card_id))
			{
				continue;
			}
			GameObject card			= Instantiate(CardPrefab,BookLayoutGroup);
			// Each clone is activated, so the prefab template may stay inactive.
			card.SetActive(true);
			CardMgr script			= card.GetComponent<CardMgr>();
			CardDataUnit card_data	= save_data.getCardDataByCardID(card_id);
			if(card_data != null)
			{
				script.UpdateContent(card_id,card_data.getClassLevel(),card_data.getLevel());
			}
			else
			{
				// An unowned card shows at class 0, level 0, and is dimmed.
				script.UpdateContent(card_id,0,0);
				script.setDark(true);
			}
		}
	}
}
