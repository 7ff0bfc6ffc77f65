/*
 * A quest popup that lists the active quest's tasks, shows its reward and lets the player claim it
 * once IsCompleted reports true, while each WelrinorUpdate tick refreshes the countdown in the
 * footer. OnEnable fills the rows and calls CheckQuest, which sets the button, labels, popup
 * position and footer prefix from the quest's state. ClaimReward marks the quest awarded, gives
 * the gift and reruns CheckQuest.
 */
using UnityEngine;
using UnityEngine.UI;
using rowIds = Google2u.Localization.rowIds;
using Welrinor;

public class WelrinorQuestUI : WelrinorUpdater 
{
	public WelrinorQuestTaskUI[] taskList;
	public Image rewardIcon;
	public WelrinorText collectWinText;
	public WelrinorText rewardQuantity;
	public Button rewardButton;
	public WelrinorText footerText;
	public Transform rewardSpawnPoint;
	[SerializeField]RectTransform popupPosition;
	[SerializeField]WelrinorText collectedWinText;

	/// <summary>
	/// Read from the manager on every access, so each method sees whichever quest is active at that
	/// moment; the value can be null.
	/// </summary>
	WelrinorQuest quest { get { return WelrinorQuestManager.Instance.ActiveQuest ; } }
	/// <summary>
	/// Only logs when the quest has more tasks than there are rows; the loop that fills the rows
	/// stops at the last row.
	/// </summary>
	private void EnsureTaskItems(int size) 
	{
		if (taskList.Length < size ) 
		{
			WelrinorLog.Error ("Quest have more than planned ["+taskList.Length+"] items :" + size );
		}
	}

	string preFixFooter = string.Empty;

	void DeActiveAll()
	{
		foreach( var e in taskList )
		{
			e.gameObject.SetActive(false);
		}
	}

	void OnEnable()
	{
		base.OnEnable ();
		// Rows are hidden first so that rows beyond the task count stay hidden; Initialize
		// reactivates each row it fills.
		DeActiveAll();
		if( quest != null )
		{
			int i = 0;
			EnsureTaskItems( quest.tasks.Count );
			foreach(var task in quest.tasks)
			{
				if( i >= taskList.Length )
					break;
				taskList[i++].Initialize(task);
			}

			CheckQuest();
		}
	}

	void CheckQuest()
	{
		// There are three states: awarded (button off, awarded label, next-in prefix), completed
		// but unclaimed (button on, collect label), and in progress (button off, collect label,
		// ending-in prefix).
		rowIds collectedText = rowIds.ID_WIN;

		preFixFooter = TextStrings.Get( rowIds.ID_NEXT_IN );

		if( quest.IsAwarded )
		{
			rewardButton.interactable = false;
			collectedText = rowIds.ID_AWARDED;
		}
		else if( quest.IsCompleted() )
		{
			rewardButton.interactable = true;
			collectedText = rowIds.ID_COLLECT;
		}
		else
		{
			rewardButton.interactable = false;
			collectedText = rowIds.ID_COLLECT;
			preFixFooter = TextStrings.Get( rowIds.ID_ENDING_IN );
		}

		// One task gives a y of 430 and two tasks give 530; any other count, including 0, gives
		// 660.
		if( quest.tasks.Count == 1 )
		{
			popupPosition.anchoredPosition = new Vector2(0, 430);
		}
		else if( quest.tasks.Count == 2 )
		{
			popupPosition.anchoredPosition = new Vector2(0, 530);
		}
		else
		{
			popupPosition.anchoredPosition = new Vector2(0, 660);
		}



		preFixFooter = preFixFooter + " ";

		collectWinText.Set( TextStrings.Get( collectedText ) );
		collectedWinText.Set( TextStrings.Get(collectedText) );
		// Exactly one of the two labels is active; collectWinText shows only when the quest is
		// completed and not yet awarded.
		collectWinText.gameObject.SetActive( quest.IsCompleted() && !quest.IsAwarded );
		collectedWinText.gameObject.SetActive(!collectWinText.gameObject.activeSelf);

		rewardIcon.sprite = WelrinorSingletonSafe<SpriteLoader>.Instance.GetQuestGiftIcon( quest.reward.type );
		// Quantities of 1 or less, including 0 and negatives, show as 1.
		rewardQuantity.Set( quest.reward.quantity > 1 ? quest.reward.quantity.ToString() : "1" );
	}

	public void ClaimReward()
	{
		// Expects an active quest, as reached through the button that CheckQuest enables. The
		// button is disabled and IsAwarded is set before the gift is given, so CheckQuest then
		// shows the awarded state.
		rewardButton.interactable = false;
		quest.IsAwarded = true;
		GiftManager.Instance.GiveGift(WelrinorQuestManager.Instance.ActiveQuest.reward );
		CheckQuest();
	}

	protected override void WelrinorUpdate ()
	{
		base.WelrinorUpdate ();
		// With no active quest the footer keeps its last text; otherwise it shows the prefix from
		// the last CheckQuest plus the coloured remaining time.
		if( quest != null )
			footerText.Set ( preFixFooter + string.Format("<color=#FEB534FF>{0}</color>", quest.GetTimeRemaining().ToWelrinorString()));
	}
}
