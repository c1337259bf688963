// A buff or debuff on the player. It lasts a set number of frames; its effect curve drives the screen effects (GameProcess.CheckPPE).
public class BuffDebuff
{
	public enum BUFF_DEBUFF
	{
		DEBUFF_BLEEDING,
		DEBUFF_BLIND,
		DEBUFF_DAMAGE,
		DEBUFF_POISON,
		DEBUFF_STUN,
	}

	// Frames each lasts, by BUFF_DEBUFF; a stun ends before the tank's next blow a second later.
	private static readonly int[] sLength = { 180, 240, 30, 300, 30 };

	private BUFF_DEBUFF mType;
	private int mFrame;
	private EffectCurve mEffectCurve = new EffectCurve();

	public BuffDebuff(BUFF_DEBUFF type)
	{
		mType = type;
	}

	public EffectCurve GetEffectCurve()
	{
		return mEffectCurve;
	}

	public int GetFrame()
	{
		return mFrame;
	}

	// One frame on; false once it is over.
	public bool Step()
	{
		mFrame++;
		mEffectCurve.SetTime((float) mFrame / sLength[(int) mType]);
		return mFrame < sLength[(int) mType];
	}
}
