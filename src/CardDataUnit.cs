/// <summary>
/// One owned card. Its total exp decides its class level and level: each class level has
/// CardDefine.getMaxLevel levels of CardLevelData.getExpByClassLevel exp, and filling the last
/// one moves the card to the next class level at level 1.
/// </summary>
public class CardDataUnit
{
	private CardDefine.CARD_ID iCardID;
	private int iTotalExp;
	private int iClassLevel;
	private int iLevel;
	private int iExp;

	public CardDataUnit() { }

	/// <summary>
	/// total_exp counts from the start of class level 0; a smaller value than class_level needs is
	/// raised to the start of class_level.
	/// </summary>
	public CardDataUnit(CardDefine.CARD_ID card_id, int class_level, int total_exp)
	{
		iCardID = card_id;
		int class_exp = 0;
		for (int i = 0; i < class_level; i++)
			class_exp += CardDefine.getMaxLevel(i) * CardLevelData.getExpByClassLevel(i);
		setTotalExp(System.Math.Max(total_exp, class_exp));
	}

	public void copy(CardDataUnit src)
	{
		iCardID = src.iCardID;
		setTotalExp(src.iTotalExp);
	}

	public void setTotalExp(int exp)
	{
		iTotalExp = exp;
		iClassLevel = 0;
		int rest = exp;
		while (iClassLevel < CardDefine.MAX_CLASS_LEVEL && rest >= CardDefine.getMaxLevel(iClassLevel) * CardLevelData.getExpByClassLevel(iClassLevel))
		{
			rest -= CardDefine.getMaxLevel(iClassLevel) * CardLevelData.getExpByClassLevel(iClassLevel);
			iClassLevel++;
		}
		int unit = CardLevelData.getExpByClassLevel(iClassLevel);
		iLevel = System.Math.Min(1 + rest / unit, CardDefine.getMaxLevel(iClassLevel));
		iExp = System.Math.Min(rest - (iLevel - 1) * unit, unit);
	}

	public CardDefine.CARD_ID getCardID()	{	return iCardID;		}
	public int getTotalExp()				{	return iTotalExp;	}
	public int getClassLevel()				{	return iClassLevel;	}
	public int getLevel()					{	return iLevel;		}
	public int getExp()						{	return iExp;		}
}
