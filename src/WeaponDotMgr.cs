using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One dot per equipped weapon, made from the dot template; the selected one shows its select image.
/// </summary>
public class WeaponDotMgr : MonoBehaviour
{
	[SerializeField] private DotMgr DotPrefab;

	private List<DotMgr> mDotList = new List<DotMgr>();

	public void set(int count)
	{
		foreach (DotMgr dot in mDotList)
			Destroy(dot.gameObject);
		mDotList.Clear();

		for (int i = 0; i < count; i++)
		{
			DotMgr dot = Instantiate(DotPrefab, transform);
			dot.gameObject.SetActive(true);
			mDotList.Add(dot);
		}
	}

	public void setSelectDotActive(int index)
	{
		for (int i = 0; i < mDotList.Count; i++)
			mDotList[i].setSelectImage(i == index);
	}
}
