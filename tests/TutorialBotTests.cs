/*
 * Drives the tutorial bot and the tutorial boost button on the simulated clock and checks what the
 * scene shows at set times. StartBot wires up a bot with three row bubbles, three hidden burst
 * effects, a speech object and the inherited bird, then presses A. The tests step time and read
 * the bubbles' IDs, the bursts' colours and the bird's animation state. AssertBurst is the check
 * they share after each burst.
 */
using System;
using System.Linq;
using UnityEngine;
using Welrinor;
using Xunit;

public class TutorialBotTests : TutorialTest
{
	/// <summary>
	/// The three board bubbles and the three burst effects are checked together by AssertBurst.
	/// </summary>
	Bubble[] row;
	GameObject[] bursts;
	GameObject botSpeech;

	/// <summary>The bot as the scene holds it, its first tutorial without a sprite; then A is pressed.</summary>
	TutorialBot StartBot()
	{
		new GameObject("Camera", typeof(Camera)).tag = "MainCamera";
		TutorialBot bot = Make<TutorialBot>();
		// Holds one default element of the field's own element type, made by reflection because
		// that type is reached only through the field.
		Array tutorials = Array.CreateInstance(Get<Array>(bot, "tutorials").GetType().GetElementType(), 1);
		row = Enumerable.Range(0, 3).Select(i => MakeBubble(bot, "Bubble" + i)).ToArray();
		bursts = Enumerable.Range(0, 3).Select(i => Child(bot, "Burst", typeof(ParticleSystem))).ToArray();
		Array.ForEach(bursts, b => b.SetActive(false));
		GameObject fade = Child(bot, "Fade", typeof(SpriteRenderer));
		Set(bot, "tutorials", tutorials, "startPosition", new Vector3(-5, 0, 0), "durations", new[] { 1f, 0.5f },
			"speechBubble", botSpeech = Child(bot, "Speech"), "babyBirdItem", bird = Child(bot, "Bird", typeof(Animator)), "fadeSpriteObj", fade,
			"fadeInDuration", 0.2f, "fadeOutDelay", 0.1f, "fadeOutDuration", 0.2f, "bubbleBurstColors", colors, "bubbleBurstGradient", gradients,
			"animationNames", new[] { "Red", "Green" }, "bubbleBoardX3", row, "particleRowX3", bursts);
		// Speech and bird start hidden so the tests can see the bot switch them on.
		botSpeech.SetActive(false);
		bird.SetActive(false);
		Player.Frame();
		Player.PressKey(KeyCode.A);
		Player.Frame();
		return bot;
	}

	/// <summary>
	/// color indexes the inherited colors and gradients, so AssertBurst(1) expects colors[1] as
	/// every burst's start colour and the very Gradient instance gradients[1].
	/// </summary>
	void AssertBurst(int color)
	{
		Assert.All(row, b => Assert.False(b.gameObject.activeSelf));
		Assert.All(bursts, b => Assert.True(b.activeSelf));
		Assert.All(bursts, b => Assert.Equal(colors[color], b.GetComponent<ParticleSystem>().main.startColor.color));
		Assert.All(bursts, b => Assert.Same(gradients[color], b.GetComponent<ParticleSystem>().colorOverLifetime.color.gradient));
	}

	[Fact]
	public void BotComesInShowsItsBubblesBurstsThemLetsTheBirdFlyAndLoops()
	{
		TutorialBot bot = StartBot();
		// startPosition is at x = -5, so half a second into the entry the bot is partway in,
		// between -4 and -1.
		Player.RunFor(0.5f);
		Assert.InRange(bot.transform.localPosition.x, -4f, -1f);
		Assert.False(botSpeech.activeSelf);
		Player.RunFor(1.2f);
		Assert.True(botSpeech.activeSelf);
		// At 1.7 s the row holds three bubbles of ID 1 with the middle one special, and they are
		// still scaling up.
		Assert.Equal("1,1,1", string.Join(",", row.Select(b => b.ID)));
		Assert.Equal(1, row[1].special);
		Assert.InRange(row[0].transform.localScale.x, 0.1f, 0.7f);
		Player.RunFor(0.9f);
		// At 2.6 s the first burst takes colour 0 and the bird plays the first of animationNames.
		AssertBurst(0);
		Assert.True(bird.activeSelf);
		Assert.Equal("Red", bird.GetComponent<Animator>().playingState);
		float x = bird.transform.position.x;
		Player.RunFor(0.5f);
		Assert.True(bird.transform.position.x > x);
		Player.RunFor(0.9f);
		// 1.4 s later the second burst takes colour 1 and the bird plays the second name.
		AssertBurst(1);
		Assert.Equal("Green", bird.GetComponent<Animator>().playingState);

		// Destroyed in the middle of its loop, the bot's pending calls end with it.
		UnityEngine.Object.Destroy(bot.gameObject);
		Player.RunFor(3f);
		Assert.Empty(logs);
	}

	[Fact]
	public void TheEmptyRowOfTheThirdLoopBurstsNothingAndTheLoopGoesOn()
	{
		StartBot();
		// By 5.5 s the third loop's row holds only ID -1 and no bubble is shown, while the bursts
		// still carry colour 1 from the second loop.
		Player.RunFor(5.5f);
		Assert.Equal("-1,-1,-1", string.Join(",", row.Select(b => b.ID)));
		AssertBurst(1);
		Player.RunFor(1f);
		Assert.Equal("1,1,1", string.Join(",", row.Select(b => b.ID)));
	}

	[Fact]
	public void BoostButtonPressesTheBoostOnlyWhenItIsUnlockedAndABoostDialogExists()
	{
		WelrinorSingleton<UnlockManager>.Instance.Initialize();
		Level(1);
		GameplayController level = GameplayController.Instance;
		Set(level._loadedBubble, "sprites", sprites);
		BoostManager.Instance.AddBoost(BoostType.Snake, 2, false, ReasonLabel.Unknown);
		TutorialBoostButton button = Make<TutorialBoostButton>();
		button.myBoost = BoostType.Snake;
		// The first click comes before the unlock, and the second comes after this dialog has been
		// destroyed at 0.5 s; only the third click has both.
		UnityEngine.Object.Destroy(Make<BoostDialogUI>().gameObject, 0.5f);
		button.FireClick();
		LevelPlayerPrefs.SetUnlock(349);
		Player.RunFor(0.6f);
		button.FireClick();
		// Neither earlier click spent a boost or loaded a bubble.
		Assert.Equal(2, BoostManager.Instance.GetBoostCount(BoostType.Snake));
		Assert.Equal(0, level._loadedBubble.ID);
		Make<BoostDialogUI>();
		Player.RunFor(0.6f);
		button.FireClick();
		Assert.Equal(1, BoostManager.Instance.GetBoostCount(BoostType.Snake));
		// With the unlock and a dialog, one of the two Snake boosts is spent and the loaded bubble
		// becomes the snake bubble.
		Assert.Equal(BubbleIds.SNAKE, level._loadedBubble.ID);
	}
}
