/// <summary>
/// Receives a yes-or-no answer, with the id of the window that asked.
/// </summary>
public interface YesNoWindowListener
{
	void onYesClick(int window_id);
	void onNoClick(int window_id);
}
