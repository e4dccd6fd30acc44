/*
 * Tweens a float from from to to, passing each value to ActionValue and, when a label is set,
 * writing the value through the format string.
 */
using UnityEngine;
using System;

public class TweenValue : UITweener
{
    public float from;
    public float to;
    public Action<object> ActionValue;
    private UILabel label;
    private string format;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // For example, factor 0.5 between 100 and 200 gives 150, shown as "150" with the format
        // "{0:0}".
        float value = from + (to - from) * factor;
        if (ActionValue != null)
            ActionValue(value);
        if (label != null)
            label.text = string.Format(format, value);
    }

    public static TweenValue Begin(GameObject go, float duration, float to)
    {
        // Only to is set here; from keeps whatever value the component already had.
        TweenValue tween = Begin<TweenValue>(go, duration);
        tween.to = to;
        return tween;
    }

    public static TweenValue BeginUILabel(GameObject go, Transform labelTransform, float duration, float from, float to, string format)
    {
        TweenValue tween = Begin(go, duration, to);
        tween.from = from;
        tween.label = labelTransform.GetComponent<UILabel>();
        tween.format = format;
        return tween;
    }
}
