using System.Globalization;
using System.Text;

public class StaticTools
{
	/// <summary>
	/// Bytes DataQueue.Add(string) takes: a 4-byte length and the UTF-8 bytes (none for null).
	/// </summary>
	public static int getBufferLength(string str)
	{
		return 4 + (str == null ? 0 : Encoding.UTF8.GetByteCount(str));
	}

	public static string getNumberCommaString(int number)
	{
		return number.ToString("N0", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// A time in milliseconds as hours:minutes:seconds, e.g. 3723000 gives "01:02:03".
	/// </summary>
	public static string getTimeString(long time)
	{
		long seconds = time / 1000;
		return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
	}

	/// <summary>
	/// Cuts str at token: the text before it stays, the token and what follows it are removed.
	/// Without the token str is returned as it is.
	/// </summary>
	public static string subNextStrig(string str, string token)
	{
		int index = str.IndexOf(token);
		if (index < 0)
			return str;
		return str.Substring(0, index);
	}
}
