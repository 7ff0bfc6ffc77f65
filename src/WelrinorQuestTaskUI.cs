/*
 * Fills one quest task row. SetTaskData picks the icon and mission sentence by task type, and
 * Initialize adds the progress bar and counter text, then shows the row. WelrinorQuestUI hides all
 * rows and calls Initialize once per task.
 */
using UnityEngine;
using UnityEngine.UI;
using rowIds = Google2u.Localization.rowIds;
using Welrinor;

public class WelrinorQuestTaskUI : MonoBehaviour 
{
	public Image icon;
	public WelrinorText mission;
	public WelrinorText progress;
	[SerializeField]ProgressBar_Controller fill;

	public void Initialize(WelrinorQuestTask task)
	{
		SetTaskData(task);

		fill.MaxRange = task.endCounter;
		// The float cast keeps the fraction: a counter of 3 with an endCounter of 10 gives 0.3,
		// where integer division would give 0.
		fill.CurValue = task.counter/ (float)task.endCounter;
		if(task.IsCompleted())
		{
			progress.Set( TextStrings.Get( rowIds.ID_COMPLETED ) );
			fill.CurValue = task.endCounter;
		}
		else
		{
			// Unfinished tasks show raw counts, for example 3/10.
			progress.Set( task.counter + "/" + task.endCounter );
		}
		gameObject.SetActive (true);
	}

	void SetTaskData( WelrinorQuestTask task )
	{
		// The target count is wrapped in size and colour rich-text tags and passed through
		// ValidateRTL both alone and with its tags; every mission sentence below embeds this
		// string.
		var endCounterText = ("<size=60><color=#FEB534FF>" + task.endCounter.ToString().ValidateRTL () + "</color></size>" ).ValidateRTL();
		if( task.type == WelrinorQuestType.REGULAR ) 
		{
			// Only the identifiers 1, 2 and 3 are handled, mapping to bubble sprites 0 to 2; any
			// other identifier leaves the icon and mission as they were.
			switch( task.identifier )
			{
			case "1":
				icon.sprite = WelrinorSingletonSafe<BubbleHolder>.Instance.BubbleSprites[0];
				mission.Set( TextStrings.GetFmt(rowIds.ID_QUEST_POP_YELLOW_BUBBLE, endCounterText));
				break;
			case "2":
				icon.sprite = WelrinorSingletonSafe<BubbleHolder>.Instance.BubbleSprites[1];
				mission.Set(TextStrings.GetFmt(rowIds.ID_QUEST_POP_PINK_BUBBLE, endCounterText));
				break;
			case "3":
				icon.sprite = WelrinorSingletonSafe<BubbleHolder>.Instance.BubbleSprites[2];
				mission.Set(TextStrings.GetFmt(rowIds.ID_QUEST_POP_GREEN_BUBBLE, endCounterText));
				break;
			}
		}
		else if( task.type == WelrinorQuestType.BABY_BIRD )
		{
			// The remaining types parse identifier into their enum with ToEnum and use that value
			// both for the icon lookup and for the name in the sentence.
			var rbTheme = task.identifier.ToEnum<RescueBirdTheme>();
			icon.sprite = WelrinorSingletonSafe<SpriteLoader>.Instance.GetBabyBirdIcon(rbTheme);
			mission.Set( string.Format("{0} {1} {2}", TextStrings.Get( rowIds.ID_RESCUE ) , endCounterText, rbTheme.GetName()) );
		}
		else if( task.type == WelrinorQuestType.BOOST )
		{
			var bType = task.identifier.ToEnum<BoostType>();
			icon.sprite = WelrinorSingletonSafe<SpriteLoader>.Instance.GetBoostIconSprite(bType);
			mission.Set( string.Format("{0} {1} {2} {3}", TextStrings.Get( rowIds.ID_USE ), endCounterText, bType.GetName(), TextStrings.Get( rowIds.ID_BOOST ) ) );
		}
		else if( task.type == WelrinorQuestType.DRAGON )
		{
			var eType = task.identifier.ToEnum<EnemyTheme>();
			icon.sprite = WelrinorSingletonSafe<SpriteLoader>.Instance.GetDragonIcon(eType);
			mission.Set( string.Format("{0} {1} {2} {3}", TextStrings.Get( rowIds.ID_KILL ), endCounterText, eType.GetName(), TextStrings.Get( rowIds.ID_DRAGON ) ) );
		}
		else if( task.type == WelrinorQuestType.STARS )
		{
			icon.sprite = WelrinorSingletonSafe<SpriteLoader>.Instance.others.questStar;
			mission.Set("Collect " + task.endCounter + " stars");
			mission.Set( string.Format("{0} {1} {2}", TextStrings.Get(rowIds.ID_COLLECT), endCounterText, TextStrings.Get(rowIds.ID_STARS) ));
		}
	}
}
