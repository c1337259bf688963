/*
 * Controls one item tab button. Awake finds its selection highlight and count label.
 * OnTabStateChanged syncs the Toggle and highlight, and setNumber writes "Lv.N" for level items or
 * the plain count for others.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemButtonMgr : MonoBehaviour
{
    GameObject mNumberLabel;
    GameObject mSelectedImage;

    private void Awake()
    {
        mSelectedImage = MainHandlerMgr.GetTransformInChildren(this.gameObject, "SelectedImage").gameObject;
        mNumberLabel = MainHandlerMgr.GetTransformInChildren(this.gameObject, "NumberLabel").gameObject;
    }

    public void OnTabStateChanged(bool value)
    {
        this.gameObject.GetComponent<Toggle>().isOn = value;
        // The highlight is optional; a button without a "SelectedImage" child only changes its
        // Toggle.
        if (mSelectedImage != null)
        {
            mSelectedImage.SetActive(value);
        }
    }

    public void setNumber(int item_id, int number)
    {
        string text = null;
        if (ItemDefine.isLevelItem(item_id))
        {
            text = string.Format("Lv.{0}", number);
        }
        else
        {
            text = number.ToString();
        }
        mNumberLabel.GetComponent<Text>().text = text;
    }
}
