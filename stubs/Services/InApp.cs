// Stand-in for store billing, which cannot be had here: a purchase answers Answer, not paid (FAIL) unless a test sets it.
using System;

public class InApp
{
	public enum RESULT
	{
		SUCCESS,
		FAIL,
	}

	public static RESULT Answer = RESULT.FAIL;

	public static void Purchase(string product_id, Action<string, InApp.RESULT> callback)
	{
		callback(product_id, Answer);
	}
}
