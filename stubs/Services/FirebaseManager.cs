// Stand-in for the analytics service: nothing is sent.
public class FirebaseManager
{
	public static void Init() { }
}
