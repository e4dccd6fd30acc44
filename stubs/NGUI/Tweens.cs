// Replacement for the NGUI tweeners: each moves its value over frames and sends callWhenFinished when done.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn }

	public enum Style { Once, PingPong }

	public Method method;
	public Style style;
	public float duration = 1f;
	public float delay;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float factor, elapsed, direction = 1;

	protected abstract void OnUpdate(float factor, bool isFinished);

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (!tween)
			tween = go.AddComponent<T>();
		tween.duration = duration;
		tween.factor = tween.elapsed = 0;
		tween.direction = 1;
		tween.eventReceiver = null;
		tween.callWhenFinished = null;
		tween.enabled = true;
		return tween;
	}

	void Update()
	{
		// Time here is Time.deltaTime, which follows Time.timeScale, unlike NGUI's tweeners, which
		// ignore the time scale by default.
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		factor += direction * Time.deltaTime / duration;
		if (style == Style.PingPong && (factor > 1 || factor < 0))
		{
			direction = -direction;
			factor = factor > 1 ? 2 - factor : -factor;
		}
		bool finished = style == Style.Once && factor >= 1;
		if (finished)
			factor = 1;
		// EaseIn here is the factor squared, unlike NGUI, which eases in along a sine curve.
		OnUpdate(method == Method.EaseIn ? factor * factor : factor, finished);
		// a receiver of OnUpdate may have restarted it
		if (finished && factor >= 1)
		{
			enabled = false;
			if (eventReceiver && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this);
		}
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float factor, bool isFinished) => transform.localPosition = from + (to - from) * factor;

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		return tween;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float factor, bool isFinished) => transform.localScale = from + (to - from) * factor;

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Begin<TweenScale>(go, duration);
		tween.from = go.transform.localScale;
		tween.to = scale;
		return tween;
	}
}

public class TweenColor : UITweener
{
	public Color from, to;

	protected override void OnUpdate(float f, bool isFinished) =>
		GetComponent<UIWidget>().color = new Color(from.r + (to.r - from.r) * f, from.g + (to.g - from.g) * f, from.b + (to.b - from.b) * f, from.a + (to.a - from.a) * f);

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tween = Begin<TweenColor>(go, duration);
		tween.from = go.GetComponent<UIWidget>().color;
		tween.to = color;
		return tween;
	}
}

public class TweenAlpha : UITweener
{
	public float from, to;

	protected override void OnUpdate(float factor, bool isFinished) => GetComponent<UIWidget>().color.a = from + (to - from) * factor;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		tween.from = go.GetComponent<UIWidget>().color.a;
		tween.to = alpha;
		return tween;
	}
}
