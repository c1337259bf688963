/*
 * Shows a preview copy of a selected item button. Any previous copy is destroyed, and the new one
 * is cloned under the "ItemBoard" child, centred and sized to fill it. A null item just clears the
 * preview.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectItemMgr : MonoBehaviour
{
	GameObject mSelectedItem;

    public void selectedItem(GameObject item)
	{
		if (mSelectedItem != null)
		{
			Destroy(mSelectedItem);
		}
		if (item != null)
		{
            Transform item_board = MainHandlerMgr.GetTransformInChildren(this.gameObject, "ItemBoard");
			mSelectedItem = Instantiate(item, item_board);
			mSelectedItem.SetActive(true);

			float width = item_board.GetComponent<RectTransform>().sizeDelta.x;
			float height = item_board.GetComponent<RectTransform>().sizeDelta.y;

			RectTransform rect = mSelectedItem.GetComponent<RectTransform>();
			rect.anchoredPosition = Vector2.zero;
			rect.anchorMin = new Vector2(0.5f, 0.5f);
			rect.anchorMax = new Vector2(0.5f, 0.5f);
			rect.sizeDelta = new Vector2(width, height);
            // The copy is shown unhighlighted and made non-interactive so clicking it cannot act
            // as a tab.
            mSelectedItem.GetComponent<ItemButtonMgr>().OnTabStateChanged(false);
            mSelectedItem.GetComponent<Toggle>().interactable = false;
		}
	}
}
