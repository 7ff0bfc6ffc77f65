// Stand-ins for Stan's Assets plug-ins: the singleton base, the game services (sign-in, leaderboards and
// achievements), local notifications (kept, never shown) and Android's immersive mode. Sign-in answers signed out
// unless a test's own call accepts it.
using System.Collections.Generic;
using UnityEngine;

namespace SA.Common.Pattern
{
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType<T>();
					if (instance == null)
					{
						GameObject go = new GameObject(typeof(T).Name);
						DontDestroyOnLoad(go);
						instance = go.AddComponent<T>();
					}
				}
				return instance;
			}
		}
	}
}

public enum UM_ConnectionState { UNDEFINED, CONNECTING, CONNECTED, DISCONNECTED }

public class UM_GameServiceManager : SA.Common.Pattern.Singleton<UM_GameServiceManager>
{
	/// <summary>Set only by a test's own call: the next Connect signs a player in.</summary>
	public bool SignInAccepted;
	public UM_ConnectionState ConnectionState = UM_ConnectionState.UNDEFINED;
	public readonly List<string> ShownUI = new List<string>();
	public readonly List<string> Revealed = new List<string>();
	readonly Dictionary<string, float> progress = new Dictionary<string, float>();

	public bool IsConnected { get { return ConnectionState == UM_ConnectionState.CONNECTED; } }

	public void Connect() { ConnectionState = SignInAccepted ? UM_ConnectionState.CONNECTED : UM_ConnectionState.DISCONNECTED; }

	public void ShowLeaderBoardsUI() { Show("Leaderboards"); }

	public void ShowLeaderBoardUI(string leaderboardId) { Show("Leaderboard:" + leaderboardId); }

	public void ShowAchievementsUI() { Show("Achievements"); }

	void Show(string ui)
	{
		if (IsConnected) ShownUI.Add(ui);
	}

	public void UnlockAchievement(string achievementId)
	{
		if (IsConnected) progress[achievementId] = 100f;
	}

	public void RevealAchievement(string achievementId)
	{
		if (IsConnected) Revealed.Add(achievementId);
	}

	public float GetAchievementProgress(string achievementId)
	{
		return progress.TryGetValue(achievementId, out float p) ? p : 0f;
	}
}

public class ImmersiveMode : SA.Common.Pattern.Singleton<ImmersiveMode>
{
	public bool IsEnabled { get; private set; }

	public void EnableImmersiveMode() { IsEnabled = true; }
}

public class UM_NotificationController : SA.Common.Pattern.Singleton<UM_NotificationController>
{
	/// <summary>Host API: the notifications waiting to be shown, each its title, message and delay in seconds.</summary>
	public readonly List<string[]> Scheduled = new List<string[]>();

	public int ScheduleLocalNotification(string title, string message, int seconds)
	{
		Scheduled.Add(new[] { title, message, seconds.ToString() });
		return Scheduled.Count;
	}

	public void CancelAllLocalNotifications() { Scheduled.Clear(); }
}
