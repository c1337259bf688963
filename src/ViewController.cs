/*
 * Base view that caches its RectTransform on first access and offers an overridable Title, empty
 * by default, whose setter ignores the value.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class ViewController : MonoBehaviour
{
	private RectTransform cachedRectTransform;
	public RectTransform CachedRectTransform
	{
		get
		{
			if(this.cachedRectTransform == null)
			{
				this.cachedRectTransform = this.GetComponent<RectTransform>();
			}
			return this.cachedRectTransform;
		}
	}

	public virtual string Title
	{
		get { return ""; }
		set { }
	}
}
