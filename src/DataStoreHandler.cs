using System;

/// <summary>
/// Keeps GlobalData in one file under Application.persistentDataPath.
/// </summary>
public class DataStoreHandler
{
	private const string FILE_NAME = "pzh_data.sav";

	/// <summary>
	/// Reads the saved data into GlobalData (which Init() has made a new player's, kept when
	/// nothing is saved yet), then counts today's login.
	/// </summary>
	public static void Init()
	{
		byte[] buffer = SaveFile.loadFile(FILE_NAME);
		if (buffer != null)
			GlobalData.read(new DataQueue(buffer));

		GlobalData.checkLoginDay((int)(Times.Now().Date.Ticks / TimeSpan.TicksPerDay));
	}

	public static void save(Action callback = null)
	{
		DataQueue queue = new DataQueue(1024);
		GlobalData.write(queue);
		SaveFile.saveFile(FILE_NAME, queue.mBuffer, queue.GetBufferSize());

		if (callback != null)
			callback();
	}
}
