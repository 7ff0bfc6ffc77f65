using System;
using System.Collections.Generic;

/// <summary>
/// A quest: tasks to finish before it ends, and the reward they earn, given once.
/// </summary>
public class WelrinorQuest
{
	public List<WelrinorQuestTask> tasks = new List<WelrinorQuestTask>();
	public GiftManager.GiftReward reward;
	/// <summary>
	/// When the quest ends, on the game's clock.
	/// </summary>
	public DateTime endTime;

	public bool IsAwarded { get; set; }

	/// <summary>
	/// Every task is done.
	/// </summary>
	public bool IsCompleted()
	{
		return tasks.TrueForAll(task => task.IsCompleted());
	}

	public TimeSpan GetTimeRemaining()
	{
		return endTime - UnbiasedTime.Instance.Now();
	}
}
