/// <summary>
/// Cell for one T entry; UpdateContent does nothing unless overridden.
/// </summary>
public class TableViewCell<T> : ViewController
{
	public virtual void UpdateContent(T itemData)
	{
	}
}
