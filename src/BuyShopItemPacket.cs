using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuyShopItemPacket
{
	public BuyShopItemPacket() { }
	public void send(int product_type, int index, bool b, DataQueue queue) { throw new NotImplementedException(); }
}
