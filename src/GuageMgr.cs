/*
 * Builds a three-layer gauge from a prefab and sets how full each layer is. init instantiates the
 * prefab under this object and finds the BlueGuage, YellowGuage and DarkYellowGuage children by
 * name. Until init runs, the setters do nothing. setGuage sends one level to each layer.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuageMgr : MonoBehaviour
{
	[SerializeField]
	GameObject gauagePrefab = null;
	
	private GameObject guage;
	private GameObject mBlueGuage;
	private GameObject mYellowGuage;
	private GameObject mDarkYellowGuage;
	
	public void init()
	{
		this.guage = Instantiate(this.gauagePrefab, this.transform);
		this.guage.SetActive(true);
		
		this.mBlueGuage = MainHandlerMgr.GetTransformInChildren(this.guage, "BlueGuage").gameObject;
		this.mYellowGuage = MainHandlerMgr.GetTransformInChildren(this.guage, "YellowGuage").gameObject;
		this.mDarkYellowGuage = MainHandlerMgr.GetTransformInChildren(this.guage, "DarkYellowGuage").gameObject;
	}
	
	public void setBlueGuage(int level)
	{
		if (mBlueGuage != null)
		{
			// Each level step is 2% of the fill, so level 25 fills half the image and level 50
			// fills it.
			mBlueGuage.GetComponent<Image>().fillAmount = (float)level * 0.02f;
		}
	}

	public void setYellowGuage(int level)
	{
		if (mYellowGuage != null)
		{
			mYellowGuage.GetComponent<Image>().fillAmount = (float)level * 0.02f;
		}
	}

	public void setDarkYellowGuage(int level)
	{
		if (mDarkYellowGuage != null)
		{
			mDarkYellowGuage.GetComponent<Image>().fillAmount = (float)level * 0.02f;
		}
	}

	public void setGuage(int max_level, int min_level, int my_level)
	{
		setDarkYellowGuage(max_level);
		setYellowGuage(my_level);
		setBlueGuage(min_level);
		return;
	}
}
