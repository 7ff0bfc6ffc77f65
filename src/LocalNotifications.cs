using Welrinor;

/// <summary>
/// The notifications the device shows while the game is closed: full lives and a ready spin wheel.
/// </summary>
public class LocalNotifications : WelrinorSingleton<LocalNotifications>
{
	/// <summary>
	/// In test mode each notification is logged as it is scheduled.
	/// </summary>
	public bool isTest;

	/// <summary>
	/// The player is back: what was scheduled before is called off.
	/// </summary>
	public void Initialize()
	{
		UM_NotificationController.Instance.CancelAllLocalNotifications();
	}

	public void ScheduleFullLife(int seconds)
	{
		Schedule(TextStrings.Get(Google2u.Localization.rowIds.ID_LIFE_FULL), TextStrings.Get(Google2u.Localization.rowIds.ID_LIFE_FULL_NOTIFICATION), seconds);
	}

	/// <summary>
	/// Only while the player keeps the spin wheel's notification on.
	/// </summary>
	public void ScheduleSpinWheel(int seconds)
	{
		if (WelrinorSetting.Instance.userSetting.spinNotificationOn)
			Schedule(TextStrings.Get(Google2u.Localization.rowIds.ID_SPIN_WHEEL_READY), TextStrings.Get(Google2u.Localization.rowIds.ID_SPIN_WHEEL_NOTIFICATION), seconds);
	}

	void Schedule(string title, string message, int seconds)
	{
		UM_NotificationController.Instance.ScheduleLocalNotification(title, message, seconds);
		if (isTest)
			WelrinorLog.Info("LocalNotifications: " + title + " in " + seconds + " s");
	}
}
