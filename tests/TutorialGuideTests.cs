/*
 * Plays the guide built by TutorialTest through its tutorial types and checks, at set points on
 * the simulated clock, the slide-in, the typed messages, the demo board's layout and colours, the
 * shot effects and the close. Each test builds its guide through MakeGuide or Demo, calls Show,
 * advances time with Player.RunFor and taps the overlay. The demo animator's events are fired by
 * hand through Event, so each effect is triggered at a known moment.
 */
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialGuideTests : TutorialTest
{
	/// <summary>
	/// The Aim tutorial's first message, matched in full once typing ends.
	/// </summary>
	const string FIRST = "Tap where you want the bubble to go.";

	[Fact]
	public void ShowSlidesTheGuideInOpensTheBubbleAndTypesTheFirstMessage()
	{
		MakeGuide();
		guide.Show(TutorialType.Aim);
		Player.RunFor(0.5f);
		// startPoint is at x = -5, endPoint at 0 and the entry lasts one second, so at 0.5 s the
		// guide is between -4 and -1.
		Assert.InRange(Get<GameObject>(guide, "animatedGuide").transform.localPosition.x, -4f, -1f);
		Assert.False(overlay.activeSelf);
		Player.RunFor(1.3f);
		Assert.True(overlay.activeSelf && speech.activeSelf);
		// At 1.8 s the message is still typing. xUnit's StartsWith takes the expected start first,
		// so this checks that the shown text is a proper prefix of FIRST.
		Assert.InRange(text.Get().Length, 1, FIRST.Length - 1);
		Assert.StartsWith(text.Get(), FIRST);
		// The tap prompt stays hidden until the message is fully typed.
		Assert.False(tap.activeSelf);
		Player.RunFor(2f);
		Assert.Equal(FIRST, text.Get());
		Assert.True(tap.activeSelf);
	}

	[Theory]
	[InlineData(TutorialType.DragonLevel, 3)]
	[InlineData(TutorialType.Aim, 0)]
	[InlineData(TutorialType.ReboundShot, 1)]
	public void TapsCompleteOrAdvanceTheMessagesAndTheLastOpensTheDemo(TutorialType type, int index)
	{
		MakeGuide();
		guide.Show(type);
		Player.RunFor(1.5f);
		string typing = text.Get();
		// A tap while the text types completes the message instead of moving on; only the next tap
		// advances to another message.
		Tap();
		Assert.True(text.Get().Length > typing.Length && tap.activeSelf);
		string first = text.Get();
		Tap();
		Assert.NotEqual(first, text.Get());
		TapToTheLast();
		// After the last message the text container's preferred height is 280, and once the demo
		// box opens the speech bubble is 820 by 1440.
		Assert.Equal(280, Get<LayoutElement>(Get<object>(guide, "animatedText"), "textContainer").preferredHeight);
		Player.RunFor(0.6f);
		Assert.True(box.activeSelf && Get<GameObject>(board, "bubbleBoardObj").activeSelf);
		Assert.Equal(new Vector2(820, 1440), speech.GetComponent<RectTransform>().sizeDelta);
		Assert.False(shooter.activeSelf);
		Player.RunFor(0.6f);
		Assert.True(shooter.activeSelf);
		// The minion is shown only for DragonLevel.
		Assert.Equal(type == TutorialType.DragonLevel, minion.activeSelf);
		Assert.False(demo.GetBool("start"));
		Player.RunFor(0.5f);
		// The type's index (3, 0 or 1 in the cases above) is set, together with start, 1.7 s after
		// the last message.
		Assert.Equal(index, demo.GetInteger("tutorialIndex"));
		Assert.True(demo.GetBool("start"));
	}

	[Theory]
	[InlineData(TutorialType.Aim, "1,1,1,1,1,2,2,2,2,2,2,1,1,1,1,1", 1, 0, 0)]
	[InlineData(TutorialType.RescueBird, "3,3,4,4,4,3,3,3,4,4,4,3,3,4,4,4", 3, 2, 2)]
	[InlineData(TutorialType.Bomb, "1,3,1,4,5,2,1,3,2,6,4,3,4,1,4,5", 20, 8, 6)]
	[InlineData(TutorialType.Magic, "1,3,1,4,5,5,5,5,2,6,4,5,5,1,4,5", 19, 7, 4)]
	[InlineData(TutorialType.Fireball, "15,3,1,3,1,2,2,13,2,3,4,5,4,1,4,5", 23, 9, 6)]
	[InlineData(TutorialType.Snake, "15,3,1,3,1,2,2,13,2,3,4,5,4,1,4,5", 24, 10, 9)]
	public void BoardShotDotsAndCannonTakeTheTypesColours(TutorialType type, string layout, int shotId, int shotColor, int shotParticleColor)
	{
		Level(8, hud: true);
		MakeGuide();
		guide.Show(type);
		// layout lists the 16 board IDs in bubble order, row by row of the 4 by 4 grid made in
		// MakeGuide.
		Assert.Equal(layout, string.Join(",", bubbles.Select(b => b.ID)));
		// Each bubble shows sprite ID - 1, so ID 1 uses sprites[0].
		Assert.All(bubbles, b => Assert.Same(sprites[b.ID - 1], b.GetComponent<SpriteRenderer>().sprite));
		// Only RescueBird exposes a rescue position, bubble 6's transform, and only then is that
		// bubble special.
		Assert.Equal(type == TutorialType.RescueBird ? bubbles[6].transform : null, board.GetType().GetProperty("RescueBirdPosition").GetValue(board));
		Assert.Equal(type == TutorialType.RescueBird ? 1 : 0, bubbles[6].special);
		int shown = 0;
		for (int i = 0; i < 16; i++)
			if (particles[i].activeSelf)
			{
				Transform system = particles[i].transform.GetChild(0);
				// Particle colours are capped at index 6. For Fireball, bubble 0 with ID 15 takes
				// min(14, 6) = 6, while bubble 1 with ID 3 takes 2.
				Assert.Same(gradients[Mathf.Min(bubbles[i].ID - 1, 6)], system.GetComponent<ParticleSystem>().colorOverLifetime.color.gradient);
				Assert.Equal(colors[Mathf.Min(bubbles[i].ID - 1, 6)], system.GetComponentInChildren<SpriteRenderer>(true).color);
				shown++;
			}
		// Only part of the board bursts: between four and eight of the 16 particles are shown.
		Assert.InRange(shown, 4, 8);
		Assert.Equal(shotId, shot.ID);
		// The shot has its own indices per case; for example, Bomb shoots ID 20 with dot and
		// cannon colour 8 and particle gradient 6.
		Assert.Same(gradients[shotParticleColor], shotParticle.GetComponent<ParticleSystem>().colorOverLifetime.color.gradient);
		Assert.Equal(colors[shotColor], dot.color);
		Assert.Equal(colors[shotColor], canon.GetComponent<ParticleSystem>().main.startColor.color);
	}

	[Fact]
	public void NormalShotBurstsAndDropsAndTheRescuedBirdFliesOffBeforeTheDemoRestarts()
	{
		Demo(TutorialType.ReboundShot);
		Event(0);
		// Event 0 fires the shot, which hides the shot and bubble 0 and shows the burst particles,
		// while bubble 5 stays shown for now.
		Assert.False(shot.gameObject.activeSelf || bubbles[0].gameObject.activeSelf);
		Assert.True(shotParticle.activeSelf && particlesParent.activeSelf && bubbles[5].gameObject.activeSelf);
		Player.RunFor(0.4f);
		// dropPosition is y = -5, so 0.4 s in, the drop group is partway down.
		Assert.InRange(drops.transform.localPosition.y, -4.9f, -0.1f);
		Player.RunFor(0.4f);
		Assert.False(bubbles[5].gameObject.activeSelf);
		Assert.True(dropParticles.activeSelf);
		// Once bubble 5 has fallen, the drop particles play at the drop group's position.
		Assert.Equal(drops.transform.position, dropParticles.transform.position);
		Player.RunFor(0.5f);
		Assert.True(bubbles[0].gameObject.activeSelf && bubbles[5].gameObject.activeSelf && shot.gameObject.activeSelf);
		Assert.Equal(Vector3.zero, drops.transform.localPosition);
		// At 1.3 s the board is restored with the drop group back at zero and the fade at full
		// alpha; one second later the alpha is 0 again.
		Assert.Equal(1, fade.alpha);
		Player.RunFor(1f);
		Assert.Equal(0, fade.alpha);
		// Showing again on the same guide puts particle 5 back under the particles parent and
		// takes bubble 5 out of the drop group.
		guide.Show(TutorialType.Aim);
		Assert.Same(particlesParent.transform, particles[5].transform.parent);
		Assert.NotSame(drops.transform, bubbles[5].transform.parent);

		Demo(TutorialType.RescueBird);
		Event(0);
		Assert.False(bubbles[6].gameObject.activeSelf);
		Assert.True(bird.activeSelf);
		// In the RescueBird demo the bird starts at the burst bubble 6; by 1.3 s it has left past
		// x = 4.8 and is hidden.
		Assert.Equal(bubbles[6].transform.position, bird.transform.position);
		Player.RunFor(1.3f);
		Assert.False(bird.activeSelf);
		Assert.True(bird.transform.position.x > 4.8f);
	}

	[Fact]
	public void SnakeWrapsTheBurstBubblesInVinesAndFireballLightsThemOneByOne()
	{
		Level(8, hud: true);
		Demo(TutorialType.Snake);
		Event(0);
		// The snake power plays on bubbles 0, 6, 7 and 13 at once. Bubble 0 stays until about 1.7
		// s and returns 2 s later with its power hidden.
		Assert.All(new[] { 0, 6, 7, 13 }, i => Assert.Equal("Snake", bubbles[i].ShowingPower.GetComponent<Animator>().playingState));
		Assert.True(bubbles[0].gameObject.activeSelf);
		Player.RunFor(1.7f);
		Assert.False(bubbles[0].gameObject.activeSelf);
		Player.RunFor(2f);
		Assert.True(bubbles[0].gameObject.activeSelf);
		Assert.False(bubbles[0].ShowingPower.activeSelf);

		Demo(TutorialType.Fireball);
		Event(0);
		// The fireball reaches the bubbles one event at a time: after event 0, bubble 13 has a
		// power and bubble 7 has none.
		Assert.NotNull(bubbles[13].ShowingPower);
		Assert.Null(bubbles[7].ShowingPower);
		Event(1);
		Event(2);
		Event(3);
		Assert.Equal("Fire", bubbles[0].ShowingPower.GetComponent<Animator>().playingState);
		// After event 3, bubble 0 burns for about two seconds: it is still shown at 1.9 s and gone
		// by 2.1 s.
		Player.RunFor(1.9f);
		Assert.True(bubbles[0].gameObject.activeSelf);
		Player.RunFor(0.2f);
		Assert.False(bubbles[0].gameObject.activeSelf);
	}

	[Fact]
	public void OnTheDragonLevelTheBirdAttacksTheMinionThenFliesOff()
	{
		Demo(TutorialType.DragonLevel);
		Event(0);
		Player.RunFor(0.7f);
		Assert.True(bird.activeSelf);
		Player.RunFor(1.2f);
		// The bird reaches attackingPoint (3, 3) by 1.9 s and attacks. The minion plays Lose one
		// second later and is Idle again once the bird has flown off.
		Assert.Equal(new Vector3(3, 3, 0), bird.transform.position);
		Assert.True(bird.GetComponent<Animator>().GetBool("Attack"));
		Player.RunFor(1f);
		Assert.Equal("Lose", Anim(minion.transform));
		Player.RunFor(1.3f);
		Assert.True(bird.transform.position.x > 4.8f);
		Assert.Equal("Idle", Anim(minion.transform));
	}

	[Fact]
	public void ATapAfterTheDemoClosesTheBubbleSlidesTheGuideOutAndDestroysTheTutorial()
	{
		bool closed = false;
		MakeGuide();
		guide.Show(TutorialType.Aim, () => closed = true);
		Player.RunFor(1.5f);
		TapToTheLast();
		Tap();
		// 0.35 s after the closing tap, the bubble and overlay are closed and the callback has
		// run, but the root still exists.
		Player.RunFor(0.35f);
		Assert.False(speech.activeSelf || overlay.activeSelf);
		Assert.True(closed);
		Assert.NotNull(root);
		Player.RunFor(0.6f);
		// The guide slides out to x = 5 before the root is destroyed. root == null relies on
		// UnityEngine.Object equality, which reports a destroyed object as null.
		Assert.Equal(5f, Get<GameObject>(guide, "animatedGuide").transform.localPosition.x, 3);
		Assert.True(root == null);
	}

	[Fact]
	public void BoostTutorialPressesTheBoosterUnderTheCutOutAndSwapTutorialSwapsAtTheCannon()
	{
		Level(8, hud: true);
		GameplayController level = GameplayController.Instance;
		Set(level._loadedBubble, "sprites", sprites);
		BoostManager.Instance.AddBoost(BoostType.Bomb, 1, false, ReasonLabel.Unknown);
		Make<BoostDialogUI>();
		Demo(TutorialType.Bomb);
		// The Bomb tutorial ends on its boost message. The overlay lets clicks through
		// (raycastTarget off), uses the boost material and places its cut-out at (1, 0).
		Assert.Equal("Bomb : Blasts away all the bubbles around the spot it hits.", text.Get());
		Assert.False(overlayImg.raycastTarget);
		Assert.Same(Get<Material>(guide, "boostMaterial"), overlayImg.material);
		Assert.Equal(new Vector2(1, 0), overlay.GetComponent<RectTransform>().anchoredPosition);
		// Pressing the highlight spends the only Bomb boost and loads the bomb bubble; a second
		// later the tutorial is gone.
		highlight.FireClick();
		Assert.Equal(0, BoostManager.Instance.GetBoostCount(BoostType.Bomb));
		Assert.Equal(BubbleIds.BOMB, level._loadedBubble.ID);
		Player.RunFor(1f);
		Assert.True(root == null);

		// The loaded bubble is kept so the test can check that the swap moves it to the next slot.
		Bubble loaded = level._loadedBubble;
		level._nextBubble = MakeBubble(level, "Next");
		MakeGuide();
		guide.Show(TutorialType.SwapBubble);
		Player.RunFor(1.5f);
		Tap();
		Tap();
		// After two taps the cut-out moves to (0, -4) with the swap material; the hand appears
		// only after the later tap.
		Assert.Equal(new Vector2(0, -4), overlay.GetComponent<RectTransform>().anchoredPosition);
		Assert.Same(Get<Material>(guide, "swapMaterial"), overlayImg.material);
		Assert.False(hand.activeSelf);
		Player.RunFor(2.2f);
		Tap();
		Assert.True(hand.activeSelf && highlight.gameObject.activeSelf);
		highlight.FireClick();
		// The swap puts the old loaded bubble in the next slot and parents the new loaded bubble
		// to the cannon.
		Assert.Same(loaded, level._nextBubble);
		Assert.Same(level.canon.transform, level._loadedBubble.transform.parent);
		Player.RunFor(1f);
		Assert.True(root == null);
	}

	[Fact]
	public void ATypeWithNoBoardShowsItsMessagesAndClosesWithoutADemo()
	{
		MakeGuide();
		guide.Show(TutorialType.DragonPowers);
		Player.RunFor(1.5f);
		// Taps, each after 2 s of typing, until the final message is shown, with at most eight
		// taps.
		for (int i = 0; i < 8 && text.Get() != "Defeat the boss to free the birds."; i++)
		{
			Player.RunFor(2f);
			Tap();
		}
		Player.RunFor(2f);
		// If the start flag is set, event 0 is fired; either way the box stays closed and start
		// ends false.
		if (demo.GetBool("start"))
			Event(0);
		Assert.False(box.activeSelf || demo.GetBool("start"));
		// Without a demo, the tutorial waits for one more tap before it is destroyed.
		Assert.False(root == null);
		Tap();
		Player.RunFor(1f);
		Assert.True(root == null);
	}
}
