/// <summary>
/// Settings window; it only names its kind, wnd_settings, for WindowManager.
/// </summary>
public class Window_Settings : WindowBase
{
    public override EGameWindow GetWindowType() { return EGameWindow.wnd_settings; }
}
