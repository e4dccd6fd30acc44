/*
 * Returns the curve for each tween kind; callers take the last key's time as the tween's length.
 */
using UnityEngine;

public static class SlotTweenManager
{
		public static AnimationCurve get_curve (ETweenType type)
		{
				switch (type) {
				case ETweenType.elemet_win:
						// Grows to 1.3 by 0.2 s, holds until 0.6 s and returns to 1 at 0.8 s.
						return new AnimationCurve (new Keyframe (0f, 1f), new Keyframe (0.2f, 1.3f), new Keyframe (0.6f, 1.3f), new Keyframe (0.8f, 1f));
				case ETweenType.window_show:
						return AnimationCurve.Linear (0f, 0f, 0.3f, 1f);
				default:
						return AnimationCurve.Linear (0f, 1f, 0.3f, 0f);
				}
		}
}
