// Stand-in for store billing, which cannot be had here: a purchase answers not paid.
using System;

public class InApp
{
	public enum RESULT
	{
		SUCCESS,
		FAIL,
	}

	// Only a test sets this, to make a purchase answer paid.
	public static RESULT TestAnswer = RESULT.FAIL;

	public static void Purchase(string product_id, Action<string, InApp.RESULT> callback)
	{
		callback(product_id, TestAnswer);
	}
}
