/// <summary>
/// The data for one shop cell: product index, shop type and listener.
/// </summary>
public class ShopCellData
{
	public int iIndex;
	public int iShopType;
	public ShopCellListener mListener;
}
