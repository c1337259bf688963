/// <summary>
/// Product 3 buys coins with diamonds; 2 (diamonds) and 21 (the special package) are already paid
/// in the store. Answers 1 and the product type, or 2001 and the message to show.
/// </summary>
public class BuyShopItemPacket
{
	public void send(int product_type, int index, bool b, DataQueue queue)
	{
		if (product_type == 3)
		{
			ChargeUnit coin = ChargeData.getCoinShop();
			string error = BuyItemPacket.pay(ItemDefine.DIAMOND, coin.getPrice(index));
			if (error != null)
			{
				queue.Add(BuyItemPacket.RESULT_SHORTAGE);
				queue.Add(error);
				return;
			}
			GlobalData.calCoinCount(coin.getPriceCount(index) + coin.getBonus(index));
		}
		else if (product_type == 2)
		{
			ChargeUnit diamond = ChargeData.getDiamondShop();
			GlobalData.plusDiamondCount(diamond.getPriceCount(index) + diamond.getBonus(index));
		}
		else if (product_type == 21)
		{
			GlobalData.setMembershipExpiredDate(Times.getNowTime() + ChargeData.getSpecialDay(index) * Times.DAY);
			GlobalData.setMembershipReceiveCount(0);
			GlobalData.plusDiamondCount(ChargeData.getSpecialDiamond(index));
		}
		DataStoreHandler.save();
		queue.Add(ChargeData.CHARGE_SUCCESS);
		queue.Add(product_type);
	}
}
