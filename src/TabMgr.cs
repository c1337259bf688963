using UnityEngine;
using UnityEngine.UI;

public class TabMgr : MonoBehaviour
{
	/// <summary>
	/// Turning a tab on turns its sibling tabs off first, so the tab's own listener runs last.
	/// </summary>
	public void OnTabStateChanged(bool state)
	{
		if (state)
		{
			foreach (TabMgr tab in transform.parent.GetComponentsInChildren<TabMgr>())
			{
				if (tab != this && tab.transform.parent == transform.parent)
					tab.OnTabStateChanged(false);
			}
		}
		GetComponent<Toggle>().isOn = state;
	}
}
