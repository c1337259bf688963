/// <summary>
/// Holds one ranking row's index; RankingCellMgr gives a fixed cell size.
/// </summary>
public class RankingCellData
{
    public int RankingIndex;
}
public class RankingCellMgr : TableViewCell<RankingCellData>
{
    public float CELL_WIDTH = 610.0f;
    public float CELL_HEIGHT = 80.0f;

    override public void UpdateContent(RankingCellData itemData) { }
}
