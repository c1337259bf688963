/// <summary>
/// Gives the tutorial's reward weapon, owned with its popup already counted as shown (the tutorial
/// shows its own). The reward is the tutorial's step after the talk, so sending it moves the
/// tutorial on and it is given once.
/// </summary>
public class TutorialRewardPacket
{
	public TutorialRewardPacket() { }

	public void send(PrefabManager.WEAPON weapon_id)
	{
		WeaponDataUnit unit_data = GlobalData.getWeaponHandler().getWeaponDataByID(weapon_id);
		unit_data.setOpen(true);
		unit_data.setShowState(2);

		GlobalData.getTutorialHandler().setNextState();
	}
}
