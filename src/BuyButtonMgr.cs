using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows either the upgrade or the buy icon, and either the price or the max-level label, for the
/// selected shop item.
/// </summary>
public class BuyButtonMgr : MonoBehaviour
{
	GameObject mUpgrade = null;
    GameObject mBuyItem= null;
    GameObject mMaxText;
    Image mPriceImage;
    Text mPriceLabel;

	void Awake () {
        mUpgrade = MainHandlerMgr.GetTransformInChildren(this.gameObject, "UpgradeIcon").gameObject;
        mBuyItem = MainHandlerMgr.GetTransformInChildren(this.gameObject, "BuyItemIcon").gameObject;
        mMaxText = MainHandlerMgr.GetTransformInChildren(this.gameObject, "MaxLevel").gameObject;
        mPriceImage = MainHandlerMgr.GetTransformInChildren(this.gameObject, "PriceIcon").gameObject.GetComponent<Image>();
        mPriceLabel = MainHandlerMgr.GetTransformInChildren(this.gameObject, "PriceLabel").gameObject.GetComponent<Text>();
    }

    public void setButton(int item_id, int price_type, int price, int value)
    {
        if (ItemDefine.isLevelItem(item_id))
        {
            mUpgrade.SetActive(true);
            mBuyItem.SetActive(false);
            // Items 1 to 3 show a price only while value is below MAX_LEVEL. At MAX_LEVEL or more
            // the max label replaces it. The sprite and text are still set below.
            if ((item_id == 1) && (value < ItemDefine.MAX_LEVEL) ||
                (item_id == 2) && (value < ItemDefine.MAX_LEVEL)||
                (item_id == 3) && (value < ItemDefine.MAX_LEVEL))
            {
                mPriceImage.gameObject.SetActive(true);
                mPriceLabel.gameObject.SetActive(true);
                mMaxText.SetActive(false);
            }
            else
            {
                mPriceImage.gameObject.SetActive(false);
                mPriceLabel.gameObject.SetActive(false);
                mMaxText.SetActive(true);
            }
        }
        else
        {
            mUpgrade.SetActive(false);
            mBuyItem.SetActive(true);
            mPriceImage.gameObject.SetActive(true);
            mPriceLabel.gameObject.SetActive(true);
            mMaxText.SetActive(false);
        }
        // Only coin and diamond prices load a sprite. Any other type leaves the image with a null
        // sprite.
        Sprite sprite = null;
        if(price_type == ItemDefine.COIN)
        {
            sprite = Resources.Load<Sprite>("Sprites/asset/coin");
        }
        else if(price_type == ItemDefine.DIAMOND)
        {
            sprite = Resources.Load<Sprite>("Sprites/asset/diamond");
        }
        mPriceImage.sprite = sprite;
        mPriceLabel.text = string.Format("x {0}", price);
    }
}
