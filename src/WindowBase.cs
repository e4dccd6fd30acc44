/*
 * Base for popup windows: a window opens with a sound and a scale-up tween, closes with a sound
 * and a scale tween, and then notifies listeners and destroys its GameObject. The tweens call
 * OnWindowShow and OnEndHide back by name on this object, and windows without a window transform
 * call them directly. Subclasses override the type, init, show, close and back hooks. Settings and
 * help windows also show an ad banner while open, unless the disable ads flag is set.
 */
using UnityEngine;
using System;

public class WindowBase : MonoBehaviour
{
    public WindowData windowData;
    public Transform window;
    public UISprite backgound_shadow;
    public string sound_name_open = string.Empty;
    public string sound_name_close = string.Empty;
    public bool custom_sound_open = false;
    public bool custom_sound_close = false;

    [NonSerialized]
    internal Action<WindowData> OnWindowCloseAction;

    /// <summary>
    /// Target alpha for the shadow, 0.66 unless overridden; Awake applies it with zero duration.
    /// </summary>
    internal virtual float get_shadow_alfa()
    {
        return 0.66f;
    }

    internal virtual bool CanShowBanner()
    {
        return false;
    }

    void Awake()
    {
        if (backgound_shadow != null)
        {
            TweenAlpha.Begin(backgound_shadow.gameObject, 0f, get_shadow_alfa());
        }

        if (window != null)
        {
            // Starts nearly invisible so the window_show tween in show() can scale it up to one.
            window.localScale = new Vector3(0.01f, 0.01f, 1f);
        }
    }

    public virtual EGameWindow GetWindowType() { return EGameWindow.wnd_invalid; }

    public virtual bool OnlyOneInList() { return true; }

    public virtual void Init(object init_params)
    {

    }

    public void show()
    {
        if (custom_sound_open)
        {
            // A custom sound with an empty name plays nothing. The default sound plays only when
            // custom_sound_open is false.
            if (sound_name_open != string.Empty)
                SoundManager.PlayFX(sound_name_open, false);
        }
        else
            SoundManager.PlayFX("window-open", false);


        if (window != null)
        {
            SlotTweenScale tween = SlotTweenScale.Begin(window.gameObject, ETweenType.window_show, Vector3.one);
            tween.eventReciever = gameObject;
            tween.functionName = "OnWindowShow";
            return;
        }
        else
        {
            OnWindowShow();
        }


    }

    public virtual void OnWindowShow()
    {
        EGameWindow window_t = this.GetWindowType();
        if (!World.GetBool("disable ads") && (window_t.Equals(EGameWindow.wnd_settings) || window_t.Equals(EGameWindow.wnd_help)))
        {
            GoogleAdsHandler.ShowBanner();
        }
    }

    public virtual void hide()
    {

        if (custom_sound_close)
        {
            if (sound_name_close != string.Empty)
                SoundManager.PlayFX(sound_name_close, false);
        }
        else
            SoundManager.PlayFX("window-close", false);

        if (backgound_shadow != null)
        {
            TweenAlpha.Begin(backgound_shadow.gameObject, 0f, get_shadow_alfa());
        }

        if (window != null)
        {
            SlotTweenScale tween = SlotTweenScale.Begin(window.gameObject, ETweenType.window_hide, Vector3.one);
            tween.eventReciever = gameObject;
            tween.functionName = "OnEndHide";
            return;
        }
        else
        {
            OnEndHide();
        }


    }

    /// <summary>
    /// Runs the subclass OnWindowClose first, so its cleanup happens before WindowManager and
    /// OnWindowCloseAction hear of the close. The GameObject is destroyed last.
    /// </summary>
    void OnEndHide()
    {
        OnWindowClose();
        WindowManager.OnWindowClose(this);

        if (OnWindowCloseAction != null)
        {
            OnWindowCloseAction(this.windowData);
        }
        EGameWindow window_t = this.GetWindowType();
        if (!World.GetBool("disable ads") && (window_t.Equals(EGameWindow.wnd_settings) || window_t.Equals(EGameWindow.wnd_help)))
        {
            GoogleAdsHandler.HideBanner();
        }

        GameObject.Destroy(gameObject);
    }

    public virtual void OnWindowClose()
    {

    }

    public virtual void OnBack()
    {
        hide();
    }
}
