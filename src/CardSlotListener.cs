/// <summary>
/// Callback that receives the index of a clicked card box slot.
/// </summary>
public interface CardSlotListener
{
	void onCardSlotClick(int slot_index);
}
