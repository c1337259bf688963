/// <summary>
/// Sign-in request kept in its own file: 1 asks the title to sign in at its next start.
/// </summary>
public class LoginSaveFileHandler
{
	private const string SIGNIN_FILE_NAME = "pzh_signin.sav";

	public static void saveSignInFile(int value)
	{
		DataQueue data = new DataQueue(4);
		data.Add(value);

		SaveFile.saveFile(SIGNIN_FILE_NAME, data.mBuffer, data.GetBufferSize());
	}

	public static int loadSignInFile()
	{
		byte[] buffer = SaveFile.loadFile(SIGNIN_FILE_NAME);
		return buffer == null ? 0 : new DataQueue(buffer).GetInt();
	}
}
