/*
 * Feeds a TableViewController a fixed list of ranking rows per tab and gives every row the same
 * size, read from the template cell's RankingCellMgr. LoadData must run before any row is sized,
 * since CellWidth and CellHeight are set only there. It then rebuilds the rows and calls
 * setScrollPos(1). The template cell is hidden in Start and returned for every index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/*****************************************************************
 * @brief : ranking scroll data script
 ******************************************************************/
[RequireComponent(typeof(ScrollRect))]
public class RankingScrollViewMgr : TableViewController<RankingCellData>
{
    #region Datasource
    [SerializeField] private GameObject Cell = null;
    private float CellWidth;
    private float CellHeight;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        Cell.SetActive(false);
    }

    public void LoadData(int type)
    {
        CellWidth = Cell.GetComponent<RankingCellMgr>().CELL_WIDTH;
        CellHeight = Cell.GetComponent<RankingCellMgr>().CELL_HEIGHT;

        // Type 1 gives six rows with indices 0 to 5, type 2 gives two rows, and type 3 gives
        // twelve rows repeating 0 to 5; any other type keeps the previous tableData.
        if (type == 1)
        {
            tableData = new List<RankingCellData>()
            {
                new RankingCellData() { RankingIndex = 0 },
                new RankingCellData() { RankingIndex = 1 },
                new RankingCellData() { RankingIndex = 2 },
                new RankingCellData() { RankingIndex = 3 },
                new RankingCellData() { RankingIndex = 4 },
                new RankingCellData() { RankingIndex = 5 }
            };
        }
        else if (type == 2)
        {
            tableData = new List<RankingCellData>()
            {
                new RankingCellData() { RankingIndex = 0 },
                new RankingCellData() { RankingIndex = 1 },
                
            };
        }
        else if (type == 3)
        {
            tableData = new List<RankingCellData>()
            {
                new RankingCellData() { RankingIndex = 0 },
                new RankingCellData() { RankingIndex = 1 },
                new RankingCellData() { RankingIndex = 2 },
                new RankingCellData() { RankingIndex = 3 },
                new RankingCellData() { RankingIndex = 4 },
                new RankingCellData() { RankingIndex = 5 },
                new RankingCellData() { RankingIndex = 0 },
                new RankingCellData() { RankingIndex = 1 },
                new RankingCellData() { RankingIndex = 2 },
                new RankingCellData() { RankingIndex = 3 },
                new RankingCellData() { RankingIndex = 4 },
                new RankingCellData() { RankingIndex = 5 }
            };
        }

        // load datasource to reload cell
        this.UpdateContents();

        // change position to zero
        this.setScrollPos(1);
    }
    #endregion
    #region DataDrivenContent
    /// <summary>
    /// Every row has the template's size, whatever its index.
    /// </summary>
    protected override float CellWidthAtIndex(int index)
    {
        return CellWidth;
    }

    protected override float CellHeightAtIndex(int index)
    {
        return CellHeight;
    }

    /// <summary>
    /// The same template object is returned for every index.
    /// </summary>
    protected override GameObject getCellObject(int index)
    {
        return Cell;
    }
    #endregion
}
