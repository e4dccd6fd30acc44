/*
 * Plays a one-shot scale pulse on a reel symbol and removes itself when its curve ends. Begin adds
 * the component, takes the elemet_win curve from SlotTweenManager and sets the play length to the
 * latest key time. Update then sets the scale to the base scale times the curve value each frame.
 * While that ratio is at or above 1.19, the symbol and its first child are drawn above the others
 * and pulse gray. Once it falls back below 1.19, their depth, rotation and color are restored.
 */
using UnityEngine;

public class TweenMark : IgnoreTimeScale {

    private float startTime = 0;
    private float playTime = 0;
    private AnimationCurve curve = null;
    private bool isTweenColor = false;
    private Vector3 m_scale = Vector3.one;

    private void Update()
    {
        float dt = UpdateRealTimeDelta();
        startTime += dt;

        transform.localScale = m_scale * curve.Evaluate(startTime);

        if (!isTweenColor)
        {
            // The ratio is taken against the base x scale, so the threshold does not depend on the
            // starting size: base 2 and curve value 1.2 give 2.4 / 2 = 1.2, which enters this
            // branch. The flag makes the raise happen once per crossing.
            if (transform.localScale.x / m_scale.x >= 1.19f)
            {
                GetComponent<UIBarabanSprite>().depth = 15;

                if (transform.childCount > 0)
                {
                    transform.GetChild(0).GetComponent<UISprite>().depth = 16;
                }

                transform.rotation = Quaternion.Euler(0, 0, 0);

                isTweenColor = true;
                TweenColor.Begin(gameObject, 0.125f, Color.gray).style = UITweener.Style.PingPong;

                if (transform.childCount > 0)
                {
                    TweenColor.Begin(transform.GetChild(0).gameObject, 0.125f, Color.gray).style = UITweener.Style.PingPong;
                }
            }
        }

        if (isTweenColor)
        {
            if (transform.localScale.x / m_scale.x < 1.19f)
            {
                isTweenColor = false;
                GetComponent<UIBarabanSprite>().depth = 5;
                GetComponent<UIBarabanSprite>().SetRotation();
                Destroy(GetComponent<TweenColor>());
                GetComponent<UIBarabanSprite>().color = Color.white;

                if (transform.childCount > 0)
                {
                    Destroy(transform.GetChild(0).GetComponent<TweenColor>());
                    transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
                    transform.GetChild(0).GetComponent<UISprite>().depth = 6;
                }
            }
        }

        if (startTime >= playTime)
        {
            Destroy(this);
        }
    }

    public static TweenMark Begin(GameObject go, Vector3 scale)
    {
        TweenMark tween = go.AddComponent<TweenMark>();
        tween.curve = SlotTweenManager.get_curve(ETweenType.elemet_win);
        tween.m_scale = scale;
        // If the curve has no keys, playTime stays 0 and the first Update destroys the component.
        foreach (Keyframe key in tween.curve.keys)
        {
            if (key.time > tween.playTime)
            {
                tween.playTime = key.time;
            }
        }
        return tween;
    }
}
