/// <summary>
/// Enumerations for the slot: mark kinds and groups used in line scoring, tween curve choices, and
/// window kinds, whose numeric order indexes WindowManager's table of window types.
/// </summary>
public enum EExtraMarkType
{
		none,
		empty,
		wild,
		bonus
}

public enum EExtraMarkGroup
{
		none,
		bar,
		seven,
		color1,
		color2,
		color3
}

public enum ETweenType
{
		elemet_win,
		window_show,
		window_hide
}

public enum EGameWindow
{
		wnd_invalid,
		wnd_settings,
		wnd_help,
		wnd_banner,
		wnd_bonus_by_timer,
		wnd_bonus_game,
		wnd_mystery_bonus,
		wnd_add_found
}

public enum EScreen
{
		match3
}

namespace Assets
{
		public enum ERotateDirection
		{
				None,
				Down
		}
}

namespace com.quavonor.selleren.evt
{
}
