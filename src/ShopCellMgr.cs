/*
 * Fills a shop table cell from ChargeData and passes its buy tap to the listener. UpdateContent
 * picks the diamond shop for shop type 1 and the coin shop for any other type, and keeps both that
 * unit and the cell data for onBuyClick. UpdateContent must therefore run before the cell can be
 * tapped.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A diamond or coin product. Price type 1 is paid in the store, 4 is the free diamonds an ad pays.
/// </summary>
public class ShopCellMgr : TableViewCell<ShopCellData>
{
	/// <summary>
	/// ShopScrollViewMgr reads these from the cell template to size every row.
	/// </summary>
	public float CELL_WIDTH = 0f;
	public float CELL_HEIGHT = 0f;

	[SerializeField] Text CountLabel = null;
	[SerializeField] Text PriceLabel = null;

	private const int PRICE_TYPE_STORE = 1;
	private const int PRICE_TYPE_AD = 4;

	private ShopCellData mShopCellData = null;
	private ChargeUnit mChargeUnit = null;

	public override void UpdateContent(ShopCellData itemData)
	{
		mShopCellData = itemData;
		mChargeUnit = (itemData.iShopType == 1) ? ChargeData.getDiamondShop() : ChargeData.getCoinShop();

		int index = itemData.iIndex;
		CountLabel.text = StaticTools.getNumberCommaString(mChargeUnit.getPriceCount(index));
		int price_type = mChargeUnit.getPriceType(index);
		// Any other price type is labelled through MenuString, with the type used as the asset
		// string id and the price filled in.
		if (price_type == PRICE_TYPE_AD)
			PriceLabel.text = "FREE";
		else if (price_type == PRICE_TYPE_STORE)
			PriceLabel.text = StaticTools.getNumberCommaString(mChargeUnit.getPrice(index));
		else
			PriceLabel.text = MenuString.getAssetString(price_type, mChargeUnit.getPrice(index));
	}

	public void onBuyClick()
	{
		GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
		if (mChargeUnit.getPriceType(mShopCellData.iIndex) == PRICE_TYPE_AD)
			mShopCellData.mListener.onShowAds(mShopCellData.iShopType, mShopCellData.iIndex);
		else
			mShopCellData.mListener.onBuyItem(mShopCellData.iShopType, mShopCellData.iIndex);
	}
}
