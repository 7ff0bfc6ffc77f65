/*
 * Tests build TextMesh Pro objects carrying a G2U text component and check the text, material or
 * colour it puts on the mesh. Languages adds a test language whose strings are the English ones
 * with a code prefix. A pause and resume, or a Player.Reset, makes the game read the system
 * language again. Every component here is made by MakeText, so each one sees its saved fields when
 * it wakes.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Xunit;
using rowIds = Google2u.Localization.rowIds;

public class TextComponentTests : GameTest
{
	/// <summary>
	/// An object as a scene holds it: a TextMesh Pro text and the component, whose saved values are set before it wakes.
	/// </summary>
	static T MakeText<T>(string name, Transform parent = null, params (string field, object value)[] saved) where T : Component
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent);
		// The object stays inactive until the fields are set, so the component wakes with its
		// scene values. The mesh is added first so the component finds it.
		go.SetActive(false);
		go.AddComponent<TextMeshProUGUI>();
		T component = go.AddComponent<T>();
		foreach (var (field, value) in saved)
			Languages.SetField(component, field, value);
		go.SetActive(true);
		return component;
	}

	[Fact]
	public void AnimatedTextsTypeHoldEraseAndCallBackAfterTheLast()
	{
		AnimateG2UTexts texts = MakeText<AnimateG2UTexts>("Texts", null, ("rowIds", new[] { rowIds.ID_GO, rowIds.ID_OK }));
		bool complete = false;
		texts.onAnimationComplete = () => complete = true;
		TextMeshProUGUI text = texts.GetComponent<TextMeshProUGUI>();

		var shown = new List<string>();
		Assert.True(Player.RunUntil(() =>
		{
			// A step is recorded only when the text changes, so the list holds each step of the
			// animation once, in order.
			if (shown.Count == 0 || shown[shown.Count - 1] != text.text)
				shown.Add(text.text);
			return complete;
		}, 30f));

		string go = TextStrings.Get(rowIds.ID_GO), ok = TextStrings.Get(rowIds.ID_OK);
		// For a word "AB" the steps are "", "A", "AB", "A", then "" before the next word. The
		// empty step between words is a single entry, because repeats are not recorded.
		var expected = new List<string> { "" };
		for (int i = 1; i <= go.Length; i++) expected.Add(go.Substring(0, i));
		for (int i = go.Length - 1; i >= 1; i--) expected.Add(go.Substring(0, i));
		expected.Add("");
		for (int i = 1; i <= ok.Length; i++) expected.Add(ok.Substring(0, i));
		for (int i = ok.Length - 1; i >= 1; i--) expected.Add(ok.Substring(0, i));
		expected.Add("");
		Assert.Equal(expected, shown);
	}

	[Fact]
	public void LoopingTextsStartAgainAndNeverComplete()
	{
		AnimateG2UTexts texts = MakeText<AnimateG2UTexts>("Texts", null, ("rowIds", new[] { rowIds.ID_GO }), ("loop", true));
		bool complete = false;
		texts.onAnimationComplete = () => complete = true;
		TextMeshProUGUI text = texts.GetComponent<TextMeshProUGUI>();

		int typed = 0;
		bool wasFull = false;
		Player.RunUntil(() =>
		{
			bool full = text.text == TextStrings.Get(rowIds.ID_GO);
			// Counts each time the text becomes the full word, so a count of two means the loop
			// typed it again.
			if (full && !wasFull) typed++;
			wasFull = full;
			return false;
		}, 15f);

		Assert.True(typed >= 2);
		Assert.False(complete);
	}

	[Fact]
	public void MaterialTextPicksTheFontMaterialForTheScript()
	{
		var normal = new Material();
		var unicode = new Material();
		var arabic = new Material();
		var saved = new (string, object)[] { ("rowId", rowIds.ID_LEVEL), ("prepend", "["), ("append", "]"),
			("normalMaterial", normal), ("unicodeMaterial", unicode), ("arabicMaterial", arabic) };

		MaterialG2UText text = MakeText<MaterialG2UText>("Level", null, saved);
		TextMeshProUGUI mesh = text.GetComponent<TextMeshProUGUI>();
		// Prepend and append wrap the row's text, and English uses the normal material.
		Assert.Equal("[" + TextStrings.Get(rowIds.ID_LEVEL) + "]", mesh.text);
		Assert.Same(normal, mesh.fontSharedMaterial);

		using (new Languages("AR", "Arabic", "RTL", "Unicode"))
		{
			Player.Reset();
			Application.systemLanguage = SystemLanguage.Arabic;
			text = MakeText<MaterialG2UText>("Level", null, saved);
			Assert.Same(arabic, text.GetComponent<TextMeshProUGUI>().fontSharedMaterial);
			// The Arabic test language is right-to-left and Unicode, so it takes the Arabic
			// material, and its text puts "AR:" after the prepended "[".
			Assert.Equal("[AR:" + mesh.text.Substring(1), text.GetComponent<TextMeshProUGUI>().text);
		}
		using (new Languages("JA", "Japanese", "LTR", "Unicode"))
		{
			Player.Reset();
			Application.systemLanguage = SystemLanguage.Japanese;
			text = MakeText<MaterialG2UText>("Level", null, saved);
			// A left-to-right Unicode language takes the Unicode material.
			Assert.Same(unicode, text.GetComponent<TextMeshProUGUI>().fontSharedMaterial);
		}
	}

	[Fact]
	public void MultiTagTextJoinsRowsAndRefreshesOnLanguageChange()
	{
		var rows = new[] { "ID_YES", "ID_NO", "ID_OK" };
		// addNewLine joins rows with line breaks; semiColon joins them with ": " and wraps the
		// whole in prepend and append.
		MultiTagG2UText lines = MakeText<MultiTagG2UText>("Lines", null, ("rowIds", rows), ("addNewLine", true));
		MultiTagG2UText pairs = MakeText<MultiTagG2UText>("Pairs", null, ("rowIds", rows), ("semiColon", true), ("prepend", "<"), ("append", ">"));
		string yes = TextStrings.Get(rowIds.ID_YES), no = TextStrings.Get(rowIds.ID_NO), ok = TextStrings.Get(rowIds.ID_OK);

		Assert.Equal(yes + "\n" + no + "\n" + ok, lines.Get());
		Assert.Equal("<" + yes + ": " + no + ": " + ok + ">", pairs.Get());

		using (new Languages("FR", "French", "LTR", "Latin"))
		{
			Application.systemLanguage = SystemLanguage.French;
			// The resume makes the text read the language again, and each row gets the French
			// prefix.
			Player.Pause(true);
			Player.Pause(false);
			Assert.Equal("FR:" + yes + "\nFR:" + no + "\nFR:" + ok, lines.Get());
		}
	}

	[Fact]
	public void MultiTagTextLogsAnUnknownRowWithTheObjectsPath()
	{
		var panel = new GameObject("Canvas");
		MultiTagG2UText text = MakeText<MultiTagG2UText>("Title", panel.transform, ("rowIds", new[] { "ID_NOPE" }));

		// An unknown row falls back to the header code's text, and the error names the object by
		// its path from the root.
		Assert.Equal(TextStrings.Get(rowIds.HEADER_CODE), text.Get());
		Assert.Contains("Error: Invalid text Row Id :ID_NOPE on Canvas/Title", logs);
	}

	[Fact]
	public void ColourAndVisibilityFollowTheLanguage()
	{
		var normal = new Color(1, 1, 1);
		var unicode = new Color(1, 0, 0);
		Assert.True(TextStrings.Instance.IsEnglish());
		UnicodeFontColorController colour = MakeText<UnicodeFontColorController>("Label", null, ("normalColor", normal), ("unicodeColor", unicode));
		EnglishOnly english = new GameObject("English").AddComponent<EnglishOnly>();
		Player.Frame();
		Assert.Equal(normal, colour.GetComponent<TextMeshProUGUI>().color);
		Assert.True(english.gameObject.activeSelf);

		using (new Languages("JA", "Japanese", "LTR", "Unicode"))
		{
			Application.systemLanguage = SystemLanguage.Japanese;
			Player.Pause(true);
			Player.Pause(false);
			// On resume, a Unicode language hides the English-only object, and a colour controller
			// made then takes the Unicode colour after a frame.
			Assert.False(english.gameObject.activeSelf);

			colour = MakeText<UnicodeFontColorController>("Label", null, ("normalColor", normal), ("unicodeColor", unicode));
			Player.Frame();
			Assert.Equal(unicode, colour.GetComponent<TextMeshProUGUI>().color);
		}
	}
}
