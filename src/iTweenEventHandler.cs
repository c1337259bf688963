/*
 * Forwards tween callbacks OnUpdateMove and OnComplete to delegates assigned from code. A callback
 * with no delegate set does nothing.
 */
using System;
using UnityEngine;

public class iTweenEventHandler : MonoBehaviour
{

    public Action<Vector2> OnUpdateMoveDelegate { get; set; }
    public void OnUpdateMove(Vector2 value)
    {
        if(OnUpdateMoveDelegate != null)
        {
            OnUpdateMoveDelegate(value);
        }
    }
    public Action OnCompleteDelegate { get; set; }
    public void OnComplete()
    {
        if(OnCompleteDelegate != null)
        {
            OnCompleteDelegate();
        }
    }
}
