/*
 * Passes the message straight to Unity's Debug.Log console output.
 */
using UnityEngine;

public class Log
{
	public static void Print(string message)
	{
		Debug.Log(message);
	}
}
