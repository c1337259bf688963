/*
 * Table cell for the special package. UpdateContent keeps the cell data, and a tap plays the
 * select sound and passes the cell's shop type and index to the listener's onBuyItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialCellMgr : TableViewCell<ShopCellData>
{
    public float CELL_WIDTH = 0f;
    public float CELL_HEIGHT = 0f;

    private ShopCellData mShopCellData = null;

    public override void UpdateContent(ShopCellData itemData)
    {
        mShopCellData = itemData;
    }

    public void onSpeicalClick()
    {
        GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
        if (mShopCellData != null && mShopCellData.mListener != null)
        {
            mShopCellData.mListener.onBuyItem(mShopCellData.iShopType, mShopCellData.iIndex);
        }
    }
}
