/*
 * Announces a timed bonus: it counts a label up from 0 to the bonus amount over one second, then
 * closes itself three seconds after showing.
 */
using UnityEngine;
using System.Collections;

public class Window_BonusByTimer : WindowBase
{
    public UILabel labelBonus;
    public UILabel labelText;
    public UILabel labelTitle;
    public UISprite sprite;

    private int bonusAmount;
    private string spriteName = "mark_empty";

    public override EGameWindow GetWindowType()
    {
        return EGameWindow.wnd_bonus_by_timer;
    }

    public override void OnWindowShow()
    {
        base.OnWindowShow();
        StartCoroutine(hideDelayed());
    }


    public override void Init(object init_params)
    {
        base.Init(init_params);

        // init_params must be an object[] holding an int amount, a title and a text. A sprite name
        // and then a bool that shows or hides the background shadow may follow. Any other types
        // throw on the casts.
        object[] param = (object[])init_params;
        bonusAmount = (int)param[0];
        labelTitle.text = (string)param[1];
        labelText.text = (string)param[2];
        if (param.Length > 3)
        {
            spriteName = (string)param[3];
            if (param.Length > 4)
                backgound_shadow.gameObject.SetActive((bool)param[4]);
        }

        sprite.spriteName = spriteName;
    }

    internal override bool CanShowBanner()
    {
        return true;
    }

    IEnumerator hideDelayed()
    {
        TweenValue.BeginUILabel(labelBonus.gameObject, labelBonus.transform, 1f, 0, bonusAmount, "{0:0}");
        yield return new WaitForSeconds(3f);
        hide();
    }

    public override void hide()
    {
        base.hide();
    }
}
