/*
 * Runs the slot. Spin takes a free spin or bet times lines, resets the stop count and starts the
 * model's reels. Once every reel has reported a stop, the win is credited, the events are raised
 * and the won lines play. A bonus window or the next auto spin then follows. The model is made in
 * Start, and the reels are generated in its atlas callback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UISlotController : MonoBehaviour
{
    public static UISlotController instance;

    public static event Action OnSpinEvent;
    public static event Action OnStopEvent;
    public static event Action OnSpinCancelEvent;
    public static event Action OnCanStopEvent;
    public static event Action<WinInfo> OnWinEvent;

    public class WinInfo
    {
        public float coins;
    }

    public UIBaraban[] barabans;
    public UILinesManager linesManager;
    public float bet = 1f;
    public int lines_count = 5;
    public float time_rotation = 1.5f;
    public Vector2 baraban_size = new Vector2(120, 600);
    public float baraban_spacing = 140;

    [NonSerialized]
    public SlotModel model;
    private int stoppedCount = 0;

    void Awake()
    {
        // A static handle used by other code; the last UISlotController to run Awake holds it.
        instance = this;
        UIBaraban.OnBarabanStop += OnBarabanStop;
    }

    void Start()
    {
        model = new SlotModel();
        model.InitAtlases(() => model.GenerateBarabans(this));
    }

    public void Spin()
    {
        int free_spins = World.player.get_free_spins_count();
        // With bet 1 and 5 lines, a paid spin costs 5 coins; a player with 4 coins and no free
        // spins gets only the cancel event.
        if (free_spins == 0 && World.player.get_coins() < bet * lines_count)
        {
            if (OnSpinCancelEvent != null)
                OnSpinCancelEvent();
            return;
        }

        if (free_spins > 0)
            World.player.set_free_spins_count(free_spins - 1);
        else
            World.player.add_coins(-bet * lines_count);

        // This is reset before the reels start so that OnBarabanStop counts only this spin's
        // stops.
        stoppedCount = 0;
        model.Spin(bet, lines_count, barabans, time_rotation);

        if (OnSpinEvent != null)
            OnSpinEvent();
        if (OnCanStopEvent != null)
            OnCanStopEvent();
    }

    public void Stop()
    {
        model.Stop(barabans);
    }

    void OnBarabanStop(UIBaraban baraban)
    {
        if (++stoppedCount < barabans.Length)
            return;

        SpinResult result = model.GetSpinResult();
        float timeAnimationDelay = 0;
        float won = result.CalculateWonResult(ref timeAnimationDelay);
        // The win is credited before OnWinEvent and OnStopEvent, so their handlers see coins that
        // already include it.
        World.player.add_coins(won);

        if (OnWinEvent != null)
            OnWinEvent(new WinInfo { coins = won });
        if (OnStopEvent != null)
            OnStopEvent();
        linesManager.ShowWonLines(result.GetWonLines());

        Dictionary<EExtraMarkType, int> extraMarks = result.CheckExtraMark();
        if (extraMarks.ContainsKey(EExtraMarkType.bonus) && extraMarks[EExtraMarkType.bonus] >= 3)
        {
            // Three or more bonus marks open the mystery window with a random wheel or free_spins
            // bonus (Range excludes 2) and the current auto mode; auto mode is then turned off.
            WindowManager.ShowWindow(EGameWindow.wnd_mystery_bonus, new object[] { (World.EBonus)UnityEngine.Random.Range(0, 2), UISpinButton.AutoMode });
            UISpinButton.AutoMode = false;
        }
        else if (UISpinButton.AutoMode)
        {
            AnimationCurve curve = SlotTweenManager.get_curve(ETweenType.elemet_win);
            // For example, two won lines and no extra delay give 2 × 0.8 = 1.6 s, the time the
            // lines take to play.
            StartCoroutine(AutoSpin(timeAnimationDelay + result.GetWonLines().Count * curve.keys[curve.length - 1].time));
        }
    }

    IEnumerator AutoSpin(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Auto mode is checked again after the wait, so turning it off in the meantime cancels the
        // spin.
        if (UISpinButton.AutoMode)
            Spin();
    }

    public int GetAnyBarRation() { return model.anybar; }

    public int GetAnySevenRation() { return model.anyseven; }

    public int GetAnyColor1Ration() { return model.anycolor1; }

    public int GetAnyColor2Ration() { return model.anycolor2; }

    public int GetAnyColor3Ration() { return model.anycolor3; }

    public int GetArrangedColorRation(EExtraMarkGroup group)
    {
        // color1, color2 and color3 map to indexes 0, 1 and 2 of the configured list.
        return model.arrangedcolor[group - EExtraMarkGroup.color1];
    }

    void OnDestroy()
    {
        UIBaraban.OnBarabanStop -= OnBarabanStop;
    }
}
