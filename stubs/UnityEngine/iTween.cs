// Stand-in for Unity: the third-party iTween tween (a Vector2 move reported by SendMessage). Not Unity's or iTween's code.
using System;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeOutSine = 0 }

    Vector2 from, to;
    float time, elapsed;
    EaseType ease;
    bool finished;

    // Each frame sends OnUpdateMove(Vector2) to the target's scripts; at the end OnComplete(). A new tween replaces a running one.
    public static void MoveTo(GameObject target, Vector2 from, Vector2 to, float time, EaseType easeType)
    {
        foreach (var c in target.comps.ToArray()) if (c is iTween old && !old.finished) { old.finished = true; Destroy(old); }
        var tween = (iTween)Host.AddComponent(target, typeof(iTween));
        tween.from = from; tween.to = to; tween.time = time; tween.ease = easeType;
    }

    static float Ease(EaseType type, float k) => (float)Math.Sin(k * Math.PI / 2); // easeOutSine

    void Update()
    {
        if (finished) return;
        elapsed += Time.deltaTime;
        float k = time <= 0 ? 1 : Math.Min(1f, elapsed / time);
        gameObject.SendMessage("OnUpdateMove", Vector2.Lerp(from, to, Ease(ease, k)));
        if (k < 1) return;
        finished = true;
        gameObject.SendMessage("OnComplete", null);
        Destroy(this);
    }
}
