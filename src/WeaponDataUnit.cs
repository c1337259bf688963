/// <summary>
/// One weapon of the player's: owned or not, brought into games or not, its level (0 to 9), the
/// end times of a running level-up or repair (0 when none runs), its durability, and the show
/// state of its unlock popup (0 locked, 1 unlocked and not yet shown, 2 shown).
/// </summary>
public class WeaponDataUnit
{
	public const int MAX_DURABILITY = 100;

	private PrefabManager.WEAPON iWeaponID;
	private bool bOpen;
	private bool bBring;
	private int iLevel;
	private long lLevelUpEndTime;
	private long lRepairEndTime;
	private int iDurability = MAX_DURABILITY;
	private int iShowState;

	public WeaponDataUnit(PrefabManager.WEAPON weapon_id)
	{
		iWeaponID = weapon_id;
	}

	public PrefabManager.WEAPON getID()			{	return iWeaponID;	}
	public bool isOpen()						{	return bOpen;		}
	public void setOpen(bool state)				{	bOpen = state;		}
	public bool isBring()						{	return bBring;		}
	public void setBring(bool state)			{	bBring = state;		}
	public int getLevel()						{	return iLevel;		}
	public void setLevel(int level)				{	iLevel = level;		}
	public int getDurability()					{	return iDurability;	}
	public void setDurability(int durability)	{	iDurability = durability;	}
	public int getShowState()					{	return iShowState;	}
	public void setShowState(int state)			{	iShowState = state;	}

	public long getLevelUpEndTime()				{	return lLevelUpEndTime;	}
	public void setLevelUpEndTime(long time)	{	lLevelUpEndTime = time;	}
	public bool isDoingLevelUp()				{	return lLevelUpEndTime > 0;	}
	public long getRepairEndTime()				{	return lRepairEndTime;	}
	public void setRepairEndTime(long time)		{	lRepairEndTime = time;	}
	public bool isRepairing()					{	return lRepairEndTime > 0;	}

	public void write(DataQueue queue)
	{
		queue.Add(bOpen);
		queue.Add(bBring);
		queue.Add(iLevel);
		queue.Add(lLevelUpEndTime);
		queue.Add(lRepairEndTime);
		queue.Add(iDurability);
		queue.Add(iShowState);
	}

	public void read(DataQueue queue)
	{
		bOpen = queue.GetBoolean();
		bBring = queue.GetBoolean();
		iLevel = queue.GetInt();
		lLevelUpEndTime = queue.GetLong();
		lRepairEndTime = queue.GetLong();
		iDurability = queue.GetInt();
		iShowState = queue.GetInt();
	}
}
