using UnityEngine;

// The shared materials of the stage and the zombies, whose shaders the game switches.
public class MaterialManager
{
	private static MaterialManager sMM;
	public Material[] mMaterialList;

	public static MaterialManager GetInstance()
	{
		if (sMM == null)
		{
			sMM = new MaterialManager();
			sMM.mMaterialList = new Material[] { Resources.Load<Material>("Materials/Stage"), Resources.Load<Material>("Materials/Zombie") };
		}
		return sMM;
	}
}
