/// <summary>
/// Receives a shop cell's tap, either as a purchase or as an ad request.
/// </summary>
public interface ShopCellListener
{
	void onBuyItem(int shop_type, int index);
	void onShowAds(int shop_type, int index);
}
