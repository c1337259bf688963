using UnityEngine;

/// <summary>
/// Shows or hides the "Mark" badge under this button.
/// </summary>
public class MarkMgr : MonoBehaviour
{
	public void set(bool state, bool b)
	{
		MainHandlerMgr.GetTransformInChildren(gameObject, "Mark").gameObject.SetActive(state);
	}
}
