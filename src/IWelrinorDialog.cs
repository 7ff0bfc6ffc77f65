using System;

/// <summary>
/// A dialog that tells, when it closes, the text of the button that closed it (null for a dismiss).
/// </summary>
public interface IWelrinorDialog
{
	void SubscribeClosed(Action<string> onClosed);
}
