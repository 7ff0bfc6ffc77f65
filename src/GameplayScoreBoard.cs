/*
 * Shows the score, a progress bar and three star flags built from the controller's star targets.
 * Initialize places the flags along the bar and sets each star from the current score. While
 * enabled, the component is registered with WelrinorUpdateManager with a 0.05 interval. Its update
 * redraws only when the score has changed, playing a star's animation the first time the score
 * passes that target.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

public class GameplayScoreBoard : MonoBehaviour, IUpdate
{
	private const float STAR_X_POS_END = 475f;
	
	public GameplayController controller;

	public WelrinorText scoreText;
	public GameObject[] StarTargetFlags;
	public Sprite fillStar;
	public Sprite emptyStar;
	public ProgressBar_Controller progressBar;

	private int prevScore = -1;
	private bool[] starsUnlocked = new bool[3];

	private int[] StarTargetScores
	{
		get { return controller.starTargets; }
	}
	
	private int CurrentScore
	{
		get { return controller.currentScore; }
	}

	public void Initialize()
	{
		prevScore = -1;

		// Example: targets 1000, 2000 and 4000 give 3800 here, so the flags sit at x 125 and 250,
		// while the third is pinned at 475.
		float topStarTarget = 0.95f * StarTargetScores[2];
		for(int i = 0; i < 2; i++)
		{
			var rect = StarTargetFlags[i].GetComponent<RectTransform>();
			rect.anchoredPosition = new Vector2(StarTargetScores[i] / topStarTarget * STAR_X_POS_END, rect.anchoredPosition.y);
		}
		var thirdStarRect = StarTargetFlags[2].GetComponent<RectTransform>();
		thirdStarRect.anchoredPosition = new Vector2(STAR_X_POS_END, thirdStarRect.anchoredPosition.y);

		progressBar.CurValue = 0;
		progressBar.MaxRange = StarTargetScores[2];
		for(int i = 0; i < 3; i++)
		{
			starsUnlocked[i] = false;
			StarTargetFlags[i].GetComponent<Image>().sprite = emptyStar;
			StarTargetFlags[i].GetComponent<Animation>().Stop();
		}

		for(int i = 0; i < 3; i++)
		{
			// Strictly greater: a score equal to a target does not earn that star.
			bool isUnlocked = CurrentScore > StarTargetScores[i];
			starsUnlocked[i] = isUnlocked;
			StarTargetFlags[i].GetComponent<Image>().sprite = isUnlocked ? fillStar : emptyStar;
			StarTargetFlags[i].transform.localEulerAngles = isUnlocked ? new Vector3(0, 0, -19.716f) : Vector3.zero;
			var rect = StarTargetFlags[i].GetComponent<RectTransform>();
			// Locked flags are dropped to y -3.7, and unlocked ones keep their y.
			rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, isUnlocked ? rect.anchoredPosition.y : -3.7f);
			StarTargetFlags[i].GetComponent<Animation>().Stop();
		}
	}
	
	protected void OnEnable()
	{
		updaterIndex = WelrinorUpdateManager.Register(this, 0.05f);
	}
	
	protected void OnDisable()
	{
		updaterIndex = WelrinorUpdateManager.DeRegister(updaterIndex);
	}
	
	void IUpdate.WelrinorUpdate()
	{
		// prevScore is -1 after Initialize, so the first update redraws for any score that is not
		// -1.
		if(CurrentScore != prevScore)
		{
			for(int i = 0; i < 3; i++)
			{
				if(!starsUnlocked[i] && CurrentScore > StarTargetScores[i])
			    {
					starsUnlocked[i] = true;
					StarTargetFlags[i].GetComponent<Animation>().Play();

					if(fillStar != null)
						StarTargetFlags[i].GetComponent<Image>().sprite = fillStar;
				}
			}
			
			prevScore = CurrentScore;
			progressBar.CurValue = (float)CurrentScore / StarTargetScores[2];
			scoreText.Set(CurrentScore.ToString());
		}
	}

	/// <summary>
	/// Index returned by Register; DeRegister's return value replaces it when the component is
	/// disabled.
	/// </summary>
	private int? updaterIndex;
}
