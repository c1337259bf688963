using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu texts, table by table, from Resources/Text/&lt;lang&gt;/Menu_&lt;table&gt;.txt: one
/// "index=text" a line. loadSourceText gives a line as written, with its markers ("@", "@@" and
/// what follows them, "&lt;br&gt;"); loadText gives it ready to show. A missing line is empty.
/// </summary>
public class MenuString
{
	private static readonly string[] LANGUAGE = { "EN", "KR", "EN", "JA", "CN_HANT", "ES", "PT_BR", "ID", "ZH_HANS", "IT", "FR", "DE", "TH", "TR", "VI", "HI", "RU" };

	private static string mLanguage;
	private static Dictionary<int, Dictionary<int, string>> mTable;

	public static string loadSourceText(int group, int index)
	{
		int language = GlobalData.getOptionData().getLanguage();
		string lang = LANGUAGE[language > 0 && language < LANGUAGE.Length ? language : 0];
		if (mTable == null || mLanguage != lang)
		{
			mTable = new Dictionary<int, Dictionary<int, string>>();
			mLanguage = lang;
		}
		if (!mTable.ContainsKey(group))
			mTable[group] = loadTable(lang, group);

		string text;
		if (mTable[group].TryGetValue(index, out text))
			return text;
		Log.Print("MenuString: no text " + group + "," + index);
		return "";
	}

	private static Dictionary<int, string> loadTable(string lang, int group)
	{
		Dictionary<int, string> table = new Dictionary<int, string>();
		TextAsset asset = Resources.Load("Text/" + lang + "/Menu_" + group) as TextAsset;
		if (asset == null)
			return table;
		foreach (string line in asset.text.Split('\n'))
		{
			int mark = line.IndexOf('=');
			if (mark > 0)
				table[int.Parse(line.Substring(0, mark))] = line.Substring(mark + 1).TrimEnd('\r');
		}
		return table;
	}

	public static string loadText(int group, int index)
	{
		return replaceText(loadSourceText(group, index));
	}

	/// <summary>
	/// Turns a table's markup into shown text: "&lt;br&gt;" becomes a line break.
	/// </summary>
	public static string replaceText(string text)
	{
		return text.Replace("<br>", "\n");
	}

	/// <summary>
	/// An asset's name and count, e.g. "Coin x 1,500" (table 1 holds the names by asset type - 1).
	/// </summary>
	public static string getAssetString(int asset_type, int count)
	{
		return loadText(1, asset_type - 1) + " x " + StaticTools.getNumberCommaString(count);
	}

	public static string getChargeTypeString(int product_type)
	{
		return loadText(1, product_type - 1);
	}

	public static string getItemName(int item_id, int level)
	{
		string name = loadText(4, ItemDefine.getItemIndex(item_id));
		return level > 0 ? name + " Lv." + level : name;
	}

	public static string getExplain1(int item_id)
	{
		return loadText(2, ItemDefine.getItemIndex(item_id));
	}

	public static string getExplain2(int item_id)
	{
		return loadText(3, ItemDefine.getItemIndex(item_id));
	}

	public static string getCardText(CardDefine.CARD_ID card_id, int class_level, int level)
	{
		return loadText(8, (int)card_id).Replace("*00", CardDefine.getEffectValue(class_level, level).ToString());
	}
}
