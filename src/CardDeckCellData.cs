/// <summary>
/// Data for one deck cell: its list index, its card id, and whether it is empty or dimmed.
/// </summary>
public class CardDeckCellData
{
	public int iIndex;
	public CardDefine.CARD_ID iCardID;
	public bool isEmpty;
	public bool isDark;

	public CardDeckCellData(int index, CardDefine.CARD_ID card_id, bool is_empty)
	{
		iIndex		= index;
		iCardID		= card_id;
		isEmpty		= is_empty;
		isDark		= false;
	}
}
