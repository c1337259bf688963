/// <summary>
/// One price table of ChargeData: each set() fills the next entry with a count (how many are
/// bought), a bonus count, a price type (1 store money, 2 diamonds, 3 coins), a price and the
/// store's product code (null when none).
/// </summary>
public class ChargeUnit
{
	private int iSize;
	private int[] mCount;
	private int[] mBonus;
	private int[] mPriceType;
	private int[] mPrice;
	private string[] mChargeCode;

	public ChargeUnit(int size)
	{
		mCount = new int[size];
		mBonus = new int[size];
		mPriceType = new int[size];
		mPrice = new int[size];
		mChargeCode = new string[size];
	}

	public void set(int count, int bonus, int price_type, int price, string charge_code)
	{
		mCount[iSize] = count;
		mBonus[iSize] = bonus;
		mPriceType[iSize] = price_type;
		mPrice[iSize] = price;
		mChargeCode[iSize] = charge_code;
		iSize++;
	}

	public void set(int count, int bonus, int price_type, int price)
	{
		set(count, bonus, price_type, price, null);
	}

	public void set(int count, int price_type, int price, string charge_code)
	{
		set(count, 0, price_type, price, charge_code);
	}

	public void set(int count, int price_type, int price)
	{
		set(count, 0, price_type, price, null);
	}

	public int getPriceCount(int index)		{	return mCount[index];		}
	public int getBonus(int index)			{	return mBonus[index];		}
	public int getPriceType(int index)		{	return mPriceType[index];	}
	public int getPrice(int index)			{	return mPrice[index];		}
	public string getChargeCode(int index)	{	return mChargeCode[index];	}

	public void setPrice(int index, int price)
	{
		mPrice[index] = price;
	}

	/// <summary>
	/// The price of a level item at level: the entry's price once per level reached plus one,
	/// e.g. 700 at level 0, 2100 at level 2.
	/// </summary>
	public int multiplePrice(int index, int level)
	{
		return mPrice[index] * (level + 1);
	}

	public void release()
	{
		iSize = 0;
		mCount = mBonus = mPriceType = mPrice = null;
		mChargeCode = null;
	}
}
