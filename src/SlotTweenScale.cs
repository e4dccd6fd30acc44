/*
 * Scales its object by a curve over unscaled time, then removes itself and sends functionName to
 * eventReciever. Begin adds the component with the curve for a tween type and a base scale.
 */
using UnityEngine;

public class SlotTweenScale : IgnoreTimeScale
{
    public GameObject eventReciever;
    public string functionName;

    private float startTime = 0;
    private float playTime = 0;
    private AnimationCurve curve = null;
    private Vector3 m_scale = Vector3.one;

    private void Update()
    {
        startTime += UpdateRealTimeDelta();
        transform.localScale = m_scale * curve.Evaluate(startTime);

        if (startTime >= playTime)
        {
            // Destroy takes effect only after this frame's update, so the message below still goes
            // out.
            Destroy(this);
            if (eventReciever != null)
                eventReciever.SendMessage(functionName);
        }
    }

    public static SlotTweenScale Begin(GameObject go, ETweenType type, Vector3 scale)
    {
        SlotTweenScale tween = go.AddComponent<SlotTweenScale>();
        tween.curve = SlotTweenManager.get_curve(type);
        tween.m_scale = scale;
        // The length is the last key's time, for example 0.8 s for a win pulse.
        tween.playTime = tween.curve.keys[tween.curve.length - 1].time;
        return tween;
    }
}
