/*
 * Rebuilds the shop table for one shop type and gives TableViewController the cell size and
 * template. init must set the listener before reLoadData, because each new ShopCellData takes the
 * listener at the moment it is created.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop's product list: type 1 diamonds (entry 0 is the free ad), 2 coins, 3 the special
/// package.
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class ShopScrollViewMgr : TableViewController<ShopCellData>
{
	[SerializeField] private GameObject Cell = null;
	[SerializeField] private GameObject SpecialCell = null;

	// Entries of ChargeData's diamond, coin and special shops.
	private static readonly int[] PRODUCT_COUNT = { 0, 7, 5, 1 };

	private ShopCellListener mListener;
	private int iShopType;

	public void init(ShopCellListener listener)
	{
		mListener = listener;
	}

	public void reLoadData(int type)
	{
		iShopType = type;
		destoryAllCells();
		tableData = new List<ShopCellData>();
		// The type indexes PRODUCT_COUNT, so type 0 gives no cells and any type above 3 throws.
		for (int i = 0; i < PRODUCT_COUNT[type]; ++i)
		{
			tableData.Add(new ShopCellData() { iIndex = i, iShopType = type, mListener = mListener });
		}
		setScrollPos(1.0f);
		UpdateContents();
	}

	protected override float CellWidthAtIndex(int index)
	{
		// Shop type 3 uses the special cell template and its sizes. Every row of a list shares one
		// size.
		return (iShopType == 3) ? SpecialCell.GetComponent<SpecialCellMgr>().CELL_WIDTH : Cell.GetComponent<ShopCellMgr>().CELL_WIDTH;
	}

	protected override float CellHeightAtIndex(int index)
	{
		return (iShopType == 3) ? SpecialCell.GetComponent<SpecialCellMgr>().CELL_HEIGHT : Cell.GetComponent<ShopCellMgr>().CELL_HEIGHT;
	}

	protected override GameObject getCellObject(int index)
	{
		return (iShopType == 3) ? SpecialCell : Cell;
	}
}
