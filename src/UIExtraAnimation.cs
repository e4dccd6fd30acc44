/*
 * Watches spin results for a chosen mark type, checked either on the mark itself or on its
 * sub-mark, and adds suspense and extra animation when enough of them land. On each spin it counts
 * the matching marks per reel. With two or more matches it lengthens the rotation of the later
 * reels and plays a sound when the reel just before them stops. When the spin ends with more than
 * two matches, it registers itself with UILinesManager and animates the matching sprites.
 * AnimateExtra repeats that animation and, after the win curve's length, asks the lines manager
 * for the next won line.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIExtraAnimation : MonoBehaviour {

	public UISlotController slotController;

	public EExtraMarkType mark_for_action = EExtraMarkType.bonus;
	public bool isSubMark = false;

	private bool canAnimate = false;
	private int marksCount = 0;
	private int minBarabanId;
	private List<int> marksOnBarabans = new List<int>();

	void Start()
	{
		UIBaraban.OnBarabanStop += OnBarabanStop;
		UISlotController.OnSpinEvent += OnSpinEvent;
		UISlotController.OnStopEvent += OnStopEvent;
	}

	private void OnSpinEvent()
	{
		UILinesManager.extraAnimation = null;
		canAnimate = false;
		marksCount = 0;
		marksOnBarabans = new List<int>();

		for (int i = 0; i < slotController.barabans.Length; i++)
		{
			UIBaraban baraban = slotController.barabans[i];

			List<MarkInfo> marksInfo = baraban.GetMarksResult();

			int start = 0;
			// Results with five or more entries skip their first and last entries, so only the
			// inner entries are counted.
			int end = marksInfo.Count;
			if (marksInfo.Count >= 5)
			{
				start = 1;
				end = marksInfo.Count - 1;
			}

			for (int j = start; j < end; j++)
			{
				if (isSubMark)
				{
					if (marksInfo[j].subMarkInfo != null && marksInfo[j].subMarkInfo.markType == mark_for_action)
					{
						marksCount++;
						// A reel index is added once per match, so a reel holding two matches
						// appears twice.
						marksOnBarabans.Add(i);
					}
				}
				else
				{
					if (marksInfo[j].markType == mark_for_action)
					{
						marksCount++;
						marksOnBarabans.Add(i);
					}
				}
			}
		}

		canAnimate = marksCount >= 2;
		if (canAnimate)
		{
			marksOnBarabans.Sort();
			// Taken from the sorted reel list: with exactly two matches, the reel after the last
			// match; with three or more, the reel of the third match. Marks on reels [0,2] give 2
			// + 1 = 3, and marks on [0,1,3,4] give 3. Reels from that index on spin longer.
			minBarabanId = marksOnBarabans[marksOnBarabans.Count - 1];

			if (marksOnBarabans.Count >= 3)
			{
				minBarabanId = marksOnBarabans[2];
			}

			minBarabanId += marksCount == 2 ? 1 : 0;

			for (int i = 0; i < slotController.barabans.Length; i++)
			{
				if (i >= minBarabanId)
				{
					slotController.barabans[i].PrologRotation(2.2f);
				}
			}
		}
	}

	private void OnBarabanStop(UIBaraban baraban)
	{
		if (canAnimate && baraban.id == (minBarabanId - 1))
		{
			SoundManager.PlayFX("bonus_rotation", true, 1f, 0.6f);
		}
	}

	private void OnStopEvent()
	{
		// This needs more than two matches, while the spin setup needs only two, so two matches
		// lengthen the reels without animating the sprites.
		if (marksCount > 2)
		{
			UILinesManager.extraAnimation = this;

			for (int i = 0; i < slotController.barabans.Length; i++)
			{
				UIBarabanSprite[] sprites = slotController.barabans[i].GetSpritesResult();

				foreach (UIBarabanSprite uibs in sprites)
				{
					if (isSubMark)
					{
						if (uibs.markInfo.subMarkInfo != null && uibs.markInfo.subMarkInfo.markType == mark_for_action)
						{
							uibs.AnimateExtra(mark_for_action, 0);
						}
					}
					else
					{
						if (uibs.markInfo.markType == mark_for_action)
						{
							uibs.AnimateExtra(mark_for_action, 0);
						}
					}
				}
			}
		}
	}

	public void AnimateExtra(UILinesManager lines_m)
	{
		for (int i = 0; i < slotController.barabans.Length; i++)
		{
			UIBarabanSprite[] sprites = slotController.barabans[i].GetSpritesResult();

			foreach (UIBarabanSprite uibs in sprites)
			{
				if (isSubMark)
				{
					if (uibs.markInfo.subMarkInfo != null && uibs.markInfo.subMarkInfo.markType == mark_for_action)
					{
						uibs.AnimateExtra(mark_for_action, 0);
					}
				}
				else
				{
					if (uibs.markInfo.markType == mark_for_action)
					{
						uibs.AnimateExtra(mark_for_action, 0);
					}
				}
			}
		}

        SoundManager.PlayFX("win_line");
        StartCoroutine(AnimateNextLine(lines_m));
    }

    private IEnumerator AnimateNextLine(UILinesManager lines_m)
    {
        yield return new WaitForSeconds(SlotTweenManager.get_curve(ETweenType.elemet_win).keys[SlotTweenManager.get_curve(ETweenType.elemet_win).length - 1].time);
        lines_m.AnimateNextWonLine();
    }

    void OnDestroy()
	{
		UIBaraban.OnBarabanStop -= OnBarabanStop;
		UISlotController.OnSpinEvent -= OnSpinEvent;
		UISlotController.OnStopEvent -= OnStopEvent;
	}
}
