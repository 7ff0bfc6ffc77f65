/// <summary>
/// A popup's plane: it opens and closes as TweenMe does.
/// </summary>
public class PlaneTweener : TweenMe
{
}
