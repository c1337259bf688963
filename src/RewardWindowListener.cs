/// <summary>
/// A marker type for reward window listeners; it declares no members.
/// </summary>
public interface RewardWindowListener
{
}
