/// <summary>
/// The menu tutorial's progress: states 0 to 19 are its steps (TutorialPageMgr), 20 is the end.
/// The card, survival and PvP pages each have their own flag, set once shown.
/// </summary>
public class TutorialHandler
{
	public const int STATE_END = 20;

	private int iState;
	private bool bTutorialCard;
	private bool bTutorialSurvival;
	private bool bTutorialPvP;

	public static TutorialHandler getInstance()
	{
		return GlobalData.getTutorialHandler();
	}

	public int getState()
	{
		return iState;
	}

	public void setNextState()
	{
		if (iState < STATE_END)
			iState++;
	}

	public bool isTutorialEnd()
	{
		return iState >= STATE_END;
	}

	public bool getTutorialCard()				{	return bTutorialCard;		}
	public void setTutorialCard(bool state)		{	bTutorialCard = state;		}
	public bool getTutorialSurvival()			{	return bTutorialSurvival;	}
	public void setTutorialSurvival(bool state)	{	bTutorialSurvival = state;	}
	public bool getTutorialPvP()				{	return bTutorialPvP;		}
	public void setTutorialPvP(bool state)		{	bTutorialPvP = state;		}

	public void write(DataQueue queue)
	{
		queue.Add(iState);
		queue.Add(bTutorialCard);
		queue.Add(bTutorialSurvival);
		queue.Add(bTutorialPvP);
	}

	public void read(DataQueue queue)
	{
		iState = queue.GetInt();
		bTutorialCard = queue.GetBoolean();
		bTutorialSurvival = queue.GetBoolean();
		bTutorialPvP = queue.GetBoolean();
	}
}
