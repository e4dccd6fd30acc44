/*
 * Plays a spin's won lines one after another. Each line animates the sprites in its run, and the
 * next line follows after one win-pulse length. A new spin stops the chain and drops the lines.
 * When extraAnimation is set, starting the chain is handed to it instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UILinesManager : MonoBehaviour
{
    public static UIExtraAnimation extraAnimation;

    private List<SpinResult.WonLineInfo> wonLines = new List<SpinResult.WonLineInfo>();
    private int nextLine = 0;

    void Awake()
    {
        UISlotController.OnSpinEvent += OnSpinEvent;
    }

    public void ShowWonLines(List<SpinResult.WonLineInfo> lines)
    {
        wonLines = lines;
        nextLine = 0;
        if (extraAnimation != null)
            extraAnimation.AnimateExtra(this);
        else
            AnimateNextWonLine();
    }

    public void AnimateNextWonLine()
    {
        if (nextLine >= wonLines.Count)
            return;

        SpinResult.WonLineInfo wonLine = wonLines[nextLine++];
        int[] rows = UISlotController.instance.model.lines_info[wonLine.line_id].rows;
        // Covers reels 0 through line_deep, the run's last reel, each at the row the line uses on
        // that reel.
        for (int i = 0; i <= wonLine.line_deep; i++)
            UISlotController.instance.barabans[i].AnimateSprite(rows[i]);

        SoundManager.PlayFX("win_line");
        StartCoroutine(AnimateNextLine());
    }

    IEnumerator AnimateNextLine()
    {
        AnimationCurve curve = SlotTweenManager.get_curve(ETweenType.elemet_win);
        // The wait is 0.8 s, the win pulse's length, so each line starts as the previous pulse
        // ends.
        yield return new WaitForSeconds(curve.keys[curve.length - 1].time);
        AnimateNextWonLine();
    }

    void OnSpinEvent()
    {
        StopAllCoroutines();
        wonLines = new List<SpinResult.WonLineInfo>();
    }

    void OnDestroy()
    {
        // The event is static, so without this a destroyed manager would still be called.
        UISlotController.OnSpinEvent -= OnSpinEvent;
    }
}
