/// <summary>
/// Adds nothing to TweenValue; it tweens the same float value.
/// </summary>
public class TweenValueInt : TweenValue
{
}
