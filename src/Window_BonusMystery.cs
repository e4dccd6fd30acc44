/*
 * Runs a mystery bonus draw. After the window shows, the highlight alternates between the wheel
 * and free spins images with a click sound, slowing down over five seconds. It then highlights the
 * chosen bonus and, a second later, grants it and closes the window. Back does nothing in this
 * window.
 */
using UnityEngine;
using System.Collections;

public class Window_BonusMystery : WindowBase
{
    public UITexture wheel;
    public UITexture freeSpins;

    private World.EBonus bonus;

    bool autoSpinMode = false;

    public override EGameWindow GetWindowType() { return EGameWindow.wnd_mystery_bonus; }

    internal override bool CanShowBanner()
    {
        return true;
    }

    public override void Init(object init_params)
    {
        base.Init(init_params);
        // init_params holds the chosen bonus and the auto-spin flag that is passed on to the
        // wheel.
        object[] param = init_params as object[];
        bonus = (World.EBonus)param[0];
        autoSpinMode = (bool)param[1];
    }

    public override void OnWindowShow()
    {
        base.OnWindowShow();
        StartCoroutine(animateTextures(5));
    }

    IEnumerator animateTextures(float time)
    {
        float animatedTime = 0;
        // The step delay falls linearly from 0.5 s at the start to 0.05 s at the end time. Each
        // step waits the delay at the current elapsed time and adds it, so with time 5 the first
        // step waits 0.5 s and the second 0.455 s.
        AnimationCurve curve = AnimationCurve.Linear(0f, .5f, time, 0.05f);
        for (int i = 0; animatedTime <= time; i++)
        {
            World.EBonus bonusShow = (World.EBonus)(i % System.Enum.GetValues(typeof(World.EBonus)).Length);
            switch (bonusShow)
            {
                case World.EBonus.wheel:
                    wheel.color = Color.white;
                    freeSpins.color = Color.gray;
                    break;
                case World.EBonus.free_spins:
                    wheel.color = Color.gray;
                    freeSpins.color = Color.white;
                    break;
            }
            SoundManager.PlayFX("wheel_click", true);
            yield return new WaitForSeconds(curve.Evaluate(animatedTime));
            animatedTime += curve.Evaluate(animatedTime);
        }

        switch (bonus)
        {
            case World.EBonus.wheel:
                wheel.color = Color.white;
                freeSpins.color = Color.gray;
                break;
            case World.EBonus.free_spins:
                wheel.color = Color.gray;
                freeSpins.color = Color.white;
                break;
        }

        SoundManager.PlayFX("mystery_win");
        yield return new WaitForSeconds(1f);
        ActivateBonus();
    }

    void ActivateBonus()
    {
        switch (bonus)
        {
            case World.EBonus.wheel:
                Wheel.instance.openWheel(false, autoSpinMode);
                break;
            case World.EBonus.free_spins:
                // Free spins adds 5 to the player's current count.
                World.player.set_free_spins_count(World.player.get_free_spins_count() + 5);
                break;
        }
        hide();
    }

    public override void OnBack()
    {
        return;
    }
}
