/// <summary>
/// The option switches: music, sound effects and push on by default, control 0.
/// </summary>
public class OPTION_DATA
{
	private bool bMusic = true;
	private bool bSoundFx = true;
	private bool bPush = true;
	/// <summary>
	/// A control scheme number, stored as given with no range check here.
	/// </summary>
	private int iControl = 0;

	public bool isMusicOn()				{	return bMusic;		}
	public void setMusicOn(bool state)	{	bMusic = state;		}
	public bool isSoundFxOn()			{	return bSoundFx;	}
	public void setSoundFxOn(bool state)	{	bSoundFx = state;	}
	public bool isPushOn()				{	return bPush;		}
	public void setPushOn(bool state)	{	bPush = state;		}
	public int getControl()				{	return iControl;	}
	public void setControl(int control)	{	iControl = control;	}

	/// <summary>
	/// The order written here (music, sound effects, push, control) is the order read takes the
	/// values back, so a change to one must be made to both.
	/// </summary>
	public void write(DataQueue queue)
	{
		queue.Add(bMusic);
		queue.Add(bSoundFx);
		queue.Add(bPush);
		queue.Add(iControl);
	}

	public void read(DataQueue queue)
	{
		bMusic = queue.GetBoolean();
		bSoundFx = queue.GetBoolean();
		bPush = queue.GetBoolean();
		iControl = queue.GetInt();
	}
}
