using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays one cell per tableData entry in rows under the "Content" child (or itself), as many
/// columns as fit the view's width. Cells are named after their template and index.
/// </summary>
public class TableViewController<T> : ViewController
{
	public List<T> tableData = new List<T>();
	public Rect visibleRect;

	private Transform mContent;
	private List<GameObject> mCells = new List<GameObject>();
	private float fScrollPos = 1.0f;

	protected virtual void Awake()
	{
		mContent = MainHandlerMgr.GetTransformInChildren(gameObject, "Content");
		if (mContent == null)
			mContent = transform;
	}

	protected virtual void Start()
	{
		setScrollPos(fScrollPos);
	}

	protected virtual float CellHeightAtIndex(int index)
	{
		return 0.0f;
	}

	protected virtual float CellWidthAtIndex(int index)
	{
		return 0.0f;
	}

	protected virtual GameObject getCellObject(int index)
	{
		return null;
	}

	int getColumnCount()
	{
		float cell_width = CellWidthAtIndex(0);
		if (cell_width <= 0.0f)
			return 1;
		return Math.Max(1, (int)(CachedRectTransform.sizeDelta.x / cell_width));
	}

	public float getCellLeftX(int index)
	{
		return (index % getColumnCount()) * CellWidthAtIndex(index);
	}

	public float getCellTopY(int index)
	{
		return -(index / getColumnCount()) * CellHeightAtIndex(index);
	}

	/// <summary>
	/// 1 shows the top of the list, 0 its bottom.
	/// </summary>
	public void setScrollPos(float pos)
	{
		fScrollPos = pos;
		Vector2 size = CachedRectTransform.sizeDelta;
		int count = (tableData != null) ? tableData.Count : 0;
		float content_height = (count > 0) ? -getCellTopY(count - 1) + CellHeightAtIndex(count - 1) : 0.0f;
		float hidden = Math.Max(0.0f, content_height - size.y);
		visibleRect = new Rect(0.0f, -(1.0f - pos) * hidden, size.x, size.y);
	}

	/// <summary>
	/// Keeps the cells already made for the first entries, makes the missing ones and destroys
	/// the extra ones, then fills every cell from its entry.
	/// </summary>
	public void UpdateContents()
	{
		int count = (tableData != null) ? tableData.Count : 0;
		while (mCells.Count > count)
		{
			Destroy(mCells[mCells.Count - 1]);
			mCells.RemoveAt(mCells.Count - 1);
		}
		for (int i = 0; i < count; ++i)
		{
			if (i == mCells.Count)
			{
				GameObject template = getCellObject(i);
				GameObject cell = Instantiate(template, mContent);
				cell.name = template.name + "_" + i;
				cell.SetActive(true);
				mCells.Add(cell);
			}
			mCells[i].transform.localPosition = new Vector3(getCellLeftX(i), getCellTopY(i));
			mCells[i].GetComponent<TableViewCell<T>>().UpdateContent(tableData[i]);
		}
		setScrollPos(fScrollPos);
	}

	public void destoryAllCells()
	{
		foreach (GameObject cell in mCells)
			Destroy(cell);
		mCells.Clear();
	}
}
