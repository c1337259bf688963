/// <summary>
/// Holds a shown value that eases toward a target, both kept as CLong. set moves both at once,
/// stepup moves only the target, and each step call closes half the remaining gap. After release
/// both are null, so the setters do nothing and get returns 0.
/// </summary>
public class StepupData
{
	private CLong mData;
	private CLong mCopyData;

	public StepupData()
	{
		this.mData = new CLong(0);
		this.mCopyData = new CLong(0);
	}
	
	public StepupData(int value)
	{
		this.mData = new CLong(value);
		this.mCopyData = new CLong(value);
	}
	
	public void release()
    {
		if (this.mData != null)
		{
			this.mData.release();
			this.mData = null;
		}

		if (this.mCopyData != null)
		{
			this.mCopyData.release();
			this.mCopyData = null;
		}
	}
	
	public void set(long value)
	{
		if (mCopyData != null && mData != null)
		{
			this.mCopyData.set(value);
			this.mData.set(value);
		}
	}
	
	public void stepup(long value)
	{
		if (mCopyData != null)
		{
			this.mCopyData.set(value);
		}
	}
	
	public void step()
	{
		if (mCopyData != null && mData != null)
		{
			// 비교
			int result = mCopyData.compare(mData);
			
			if (result != 0)
			{
				long diff = mCopyData.get() - mData.get();
				
				// Gaps of 2 or more are halved with truncation, and a gap of 1 is taken whole.
				// Going from 0 toward 10 gives 5, 7, 8, 9, 10.
				if (diff >= 2 || diff <= -2)
				{
					diff /= 2;
				}

				mData.cal(diff);
			}
		}
	}
	
	public long get()
	{
		if (mData != null)
		{
			return this.mData.get();
		}

		return 0;
	}
}
