/// <summary>
/// Help window; it only names its kind, wnd_help, for WindowManager.
/// </summary>
public class Window_Help : WindowBase
{
    public override EGameWindow GetWindowType() { return EGameWindow.wnd_help; }
}
