using System.Linq;
using TMPro;
using UnityEngine;
using Welrinor;
using Xunit;
using rowIds = Google2u.Localization.rowIds;

public class EffectsTests : GameTest
{
	static GameObject Effect(string name)
	{
		var effect = new GameObject(name, typeof(TweenMeNonUI));
		// Effects start inactive; showing them is the job of TextEffects.
		effect.SetActive(false);
		return effect;
	}

	static TextEffects MakeEffects(out GameObject combo, out GameObject win, out GameObject lose)
	{
		TextEffects effects = Make<TextEffects>();
		effects.comboText = new GameObject("ComboText").AddComponent<TextMeshProUGUI>();
		effects.comboCountText = new GameObject("ComboCount").AddComponent<TextMeshProUGUI>();
		combo = Effect("Combo");
		win = new GameObject("Win");
		// The win effect holds a banner and an animator child; the test checks that the animator
		// is switched on and later off.
		new GameObject("WinBanner", typeof(TweenMeNonUI)).transform.SetParent(win.transform);
		new GameObject("WinAnimation", typeof(Animator)).transform.SetParent(win.transform);
		win.SetActive(false);
		lose = new GameObject("Lose");
		lose.SetActive(false);
		Languages.SetField(effects, "comboEffect", combo);
		Languages.SetField(effects, "winUIEffect", win);
		Languages.SetField(effects, "loseUIEffect", lose);
		// Each material field gets two entries, for the plain and the unicode combo text.
		Languages.SetField(effects, "comboMaterials", new[] { new Material(), new Material() });
		Languages.SetField(effects, "unicodeComboMaterials", new[] { new Material(), new Material() });
		return effects;
	}

	[Fact]
	public void ComboShowsAPraiseAtMostOnceIn12SecondsAndHides()
	{
		TextEffects effects = MakeEffects(out GameObject combo, out _, out _);
		var praise = new[] { rowIds.ID_GOOD, rowIds.ID_CUTE, rowIds.ID_WONDERFUL, rowIds.ID_GREAT, rowIds.ID_AWESOME, rowIds.ID_LOVABLE }
			.Select(TextStrings.Get);

		effects.Combo(3);
		Assert.Equal("3", effects.comboCountText.text);
		Assert.Contains(effects.comboText.text, praise);
		Assert.True(combo.activeSelf);

		// A second combo inside the 12 s window changes nothing, so the count stays at 3.
		effects.Combo(4);
		Assert.Equal("3", effects.comboCountText.text);

		Player.RunFor(2.7f);
		Assert.True(combo.activeSelf);
		// With time scale at zero the combo still hides by 3.2 s, so hiding runs on unscaled time.
		Time.timeScale = 0f;
		Player.RunFor(0.5f);
		Assert.False(combo.activeSelf);
	}

	[Fact]
	public void WinShowsItsBannerThenClosesAndCallsBack()
	{
		TextEffects effects = MakeEffects(out GameObject combo, out GameObject win, out _);
		effects.Combo(2);
		bool done = false;

		effects.Win(() => done = true);
		// Win hides a combo that is showing.
		Assert.False(combo.activeSelf);
		Assert.True(win.activeSelf);

		Player.RunFor(1f);
		Assert.True(win.GetComponentInChildren<Animator>().enabled);
		Assert.True(Player.RunUntil(() => done, 5f));
		Assert.False(win.activeSelf);
		// The flag true is needed because the win object is inactive by now.
		Assert.False(win.GetComponentInChildren<Animator>(true).enabled);
	}

	[Fact]
	public void GameOverShowsForTwoSecondsThenCallsBack()
	{
		TextEffects effects = MakeEffects(out _, out _, out GameObject lose);
		bool done = false;

		effects.GameOver(() => done = true);
		Assert.True(lose.activeSelf);
		// The callback comes between 1.9 s and 2.1 s.
		Player.RunFor(1.9f);
		Assert.False(done);
		Player.RunFor(0.2f);
		Assert.True(done);
		Assert.False(lose.activeSelf);
	}
}
