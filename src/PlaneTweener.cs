using System;

/// <summary>
/// A popup's plane: Show turns it on and scales it in, Close scales it out and then turns it off.
/// </summary>
public class PlaneTweener : TweenMe
{
	public new void Close(Action onComplete = null)
	{
		base.Close(() =>
		{
			gameObject.SetActive(false);
			if (onComplete != null)
				onComplete();
		});
	}
}
