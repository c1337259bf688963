using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills the bar with the card's exp in its level, out of the exp a level of its class needs.
/// </summary>
public class ExpBarMgr : MonoBehaviour
{
	[SerializeField]	private Image Bar;
	[SerializeField]	private Text ExpLabel;

	public void updateBar(CardDataUnit card_data)
	{
		int max_exp		= CardLevelData.getExpByClassLevel(card_data.getClassLevel());
		Bar.fillAmount	= (float)card_data.getExp() / (float)max_exp;
		ExpLabel.text	= string.Format("EXP {0}/{1}",card_data.getExp(),max_exp);
	}
}
