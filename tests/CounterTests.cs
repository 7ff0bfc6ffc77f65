using TMPro;
using UnityEngine;
using Welrinor;
using Xunit;

public class CounterTests : GameTest
{
	static T MakeCounter<T>() where T : Component
	{
		// The text component is put on the object before the counter is added, so it already
		// exists when the counter is added.
		var go = new GameObject(typeof(T).Name, typeof(TextMeshProUGUI));
		return go.AddComponent<T>();
	}

	[Fact]
	public void GemCounterCountsToTheNewBalance()
	{
		WelrinorSingleton<ItemManager>.Instance.AddGems(100, ReasonLabel.Unknown);
		GemCounter counter = MakeCounter<GemCounter>();
		Player.Frame();
		Assert.Equal("100", counter.Get());

		WelrinorSingleton<ItemManager>.Instance.AddGems(200, ReasonLabel.Unknown);
		// With time scale at zero the count still reaches 300, so the counter runs on unscaled
		// time.
		Time.timeScale = 0f;
		Player.RunFor(1f);
		// One second in, the shown value lies between the old balance of 100 and the new one of
		// 300.
		Assert.InRange(int.Parse(counter.Get()), 150, 250);
		Player.RunFor(1.1f);
		Assert.Equal("300", counter.Get());
	}

	[Fact]
	public void TotalStarsAreWonOverPossible()
	{
		LevelPlayerPrefs.SetUnlock(4);
		PlayerPrefs.SetInt("Stars_1", 3);
		PlayerPrefs.SetInt("Stars_2", 2);
		// Stars_9 lies past the unlock of 4 and is not counted: won is 3 + 2 = 5 and possible is 4
		// levels × 3 = 12.
		PlayerPrefs.SetInt("Stars_9", 3);

		TotalStarsCounter counter = MakeCounter<TotalStarsCounter>();
		Player.Frame();

		Assert.Equal("5/12", counter.Get());
	}

	[Fact]
	public void TweenNumberCountsUpFromZeroWhenShown()
	{
		TweenNumber number = MakeCounter<TweenNumber>();
		number.Set("14000");
		number.gameObject.SetActive(false);
		number.gameObject.SetActive(true);

		Player.Frame();
		// Showing the object again restarts the count from zero, so after one frame the value is
		// still small.
		Assert.InRange(int.Parse(number.Get()), 1, 500);
		Player.RunFor(2f);
		Assert.Equal("14000", number.Get());

		// Text that is not a number is shown as it is, with no count.
		number.Set("soon");
		number.gameObject.SetActive(false);
		number.gameObject.SetActive(true);
		Player.RunFor(1f);
		Assert.Equal("soon", number.Get());
	}
}
