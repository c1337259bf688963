/*
 * Writes, reads and deletes whole files by name, each name joined onto
 * Application.persistentDataPath by getPath.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// Files kept under Application.persistentDataPath.
/// </summary>
public class SaveFile
{
	private static string getPath(string file_name)
	{
		return Path.Combine(Application.persistentDataPath, file_name);
	}

	public static void saveFile(string file_name, byte[] buffer, int size)
	{
		// Creating the folder first lets File.Create work even if the folder is missing; it does
		// nothing when the folder exists.
		Directory.CreateDirectory(Application.persistentDataPath);
		// File.Create replaces any existing file, and only the first size bytes of buffer are
		// written.
		using (FileStream stream = File.Create(getPath(file_name)))
		{
			stream.Write(buffer, 0, size);
		}
	}

	/// <summary>
	/// Returns null when the file does not exist.
	/// </summary>
	public static byte[] loadFile(string file_name)
	{
		string path = getPath(file_name);
		if (!File.Exists(path))
			return null;
		return File.ReadAllBytes(path);
	}

	public static void deleteFile(string file_name)
	{
		string path = getPath(file_name);
		if (File.Exists(path))
			File.Delete(path);
	}
}
