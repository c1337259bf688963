using System;
using UnityEngine;

/// <summary>
/// Slides a view to an anchored position with iTween; the view's iTweenEventHandler receives the
/// steps and the end.
/// </summary>
public static class RectTransformExtensions
{
	public static void MoveTo(this RectTransform rect_transform, Vector2 position, float time, float delay, iTween.EaseType ease_type, Action on_complete)
	{
		iTweenEventHandler handler = rect_transform.GetComponent<iTweenEventHandler>();
		handler.OnUpdateMoveDelegate = (value) => { rect_transform.anchoredPosition = value; };
		handler.OnCompleteDelegate = on_complete;

		iTween.MoveTo(rect_transform.gameObject, rect_transform.anchoredPosition, position, time, ease_type);
	}
}
