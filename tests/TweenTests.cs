/*
 * Checks the tween components by stepping the simulated clock and reading the transforms, alpha
 * and volume they change. Each test builds its component and sets private fields such as curves,
 * durations and flags through Languages.SetField. It then starts the tween and compares values at
 * set times, with Near allowing 0.2 of slack for the frame steps. The linear curve makes progress
 * equal to the fraction of time gone, so expected midpoints follow directly from the durations.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The tweens, run frame by frame on the simulated clock.
/// </summary>
public class TweenTests : GameTest
{
	static readonly AnimationCurve linear = AnimationCurve.Linear(0f, 0f, 1f, 1f);

	static void Near(float expected, float actual)
	{
		Assert.InRange(actual, expected - 0.2f, expected + 0.2f);
	}

	[Fact]
	public void TweenPositionWalksItsPointsForwardOrBackAndCallsBackAtTheEnd()
	{
		TweenPosition tween = Make<TweenPosition>();
		Languages.SetField(tween, "animCurve", linear);
		int done = 0;
		var points = new List<Vector3> { Vector3.zero, new Vector3(10, 0, 0), new Vector3(10, 10, 0) };
		tween.Tween(points, 2f, () => done++);

		// The two segments share the 2 seconds.
		Player.RunFor(0.5f);
		// At 0.5 s the first segment, 0 to 10 in x over 1 s, is half done.
		Near(5f, tween.transform.localPosition.x);
		Player.RunFor(1f);
		// At 1.5 s the second segment is half done in y, and the end callback has not run yet.
		Near(5f, tween.transform.localPosition.y);
		Assert.Equal(0, done);
		Player.RunFor(0.6f);
		Assert.Equal(new Vector3(10, 10, 0), tween.transform.localPosition);
		// The callback runs once, on reaching the last point.
		Assert.Equal(1, done);

		// Key B plays it reversed from the keyboard.
		Player.PressKey(KeyCode.B);
		Player.Frame();
		Assert.Equal(new Vector3(10, 10, 0), tween.transform.localPosition);
		Player.RunFor(2.1f);
		Assert.Equal(Vector3.zero, tween.transform.localPosition);
		// Playing back to the first point leaves the callback count at 1.
		Assert.Equal(1, done);
	}

	[Fact]
	public void UnderscoreTweenPositionCallsAtEachWaypointAndAtTheEndThenDeactivates()
	{
		_TweenPosition tween = Make<_TweenPosition>();
		Type curveType = typeof(_TweenPosition).Assembly.GetType("TweenCurve");
		Array curves = Array.CreateInstance(curveType, 2);
		// These are default curves for the two segments; the durations 0.25 and 0.75 split the 4 s
		// into 1 s and 3 s.
		curves.SetValue(Activator.CreateInstance(curveType), 0);
		curves.SetValue(Activator.CreateInstance(curveType), 1);
		Languages.SetField(tween, "tweenCurves", curves);
		Languages.SetField(tween, "durations", new List<float> { 0.25f, 0.75f });
		Languages.SetField(tween, "deactiveOnEnd", true);
		var reached = new List<int>();
		int done = 0, back = 0;
		var points = new List<Vector3> { Vector3.zero, new Vector3(4, 0, 0), new Vector3(4, 8, 0) };
		tween.Tween(points, false, 4f, p => reached.Add(p), () => done++);

		Player.RunFor(0.5f);
		// At 0.5 s the first segment, 0 to 4 in x over 1 s, is at about 2.
		Near(2f, tween.transform.position.x);
		Player.RunFor(0.6f);
		// Passing the middle point at 1 s calls the waypoint callback once.
		Assert.Single(reached);
		Player.RunFor(1.4f);
		// At 2.5 s, 1.5 s into the 3 s segment, y is about half of 8.
		Near(4f, tween.transform.position.y);
		Player.RunFor(1.6f);
		Assert.Equal(new Vector3(4, 8, 0), tween.transform.position);
		Assert.Equal(1, done);
		// deactiveOnEnd hides the object at the end, so it is activated again before the reverse
		// run.
		Assert.False(tween.gameObject.activeSelf);

		tween.gameObject.SetActive(true);
		// This overload takes only an end callback, so the waypoint and forward counts stay at one
		// each.
		tween.Tween(points, true, 4f, () => back++);
		Player.RunFor(4.2f);
		Assert.Equal(Vector3.zero, tween.transform.position);
		Assert.Equal((1, 1, 1), (reached.Count, done, back));
	}

	[Fact]
	public void TweenScaleGoesFromToBackAndAfterADelay()
	{
		TweenScale tween = Make<TweenScale>();
		Languages.SetField(tween, "animCurve", linear);
		int done = 0;
		tween.StartTween(Vector3.zero, new Vector3(2, 2, 2), 1f, () => done++);
		Player.RunFor(0.5f);
		Near(1f, tween.transform.localScale.x);
		Assert.True(tween.IsTweening);
		Player.RunFor(0.6f);
		Assert.Equal(new Vector3(2, 2, 2), tween.transform.localScale);
		Assert.Equal(1, done);

		// ReverseTween(2) runs from 2 back to zero over 2 s, so at 1 s the scale is about 1.
		tween.ReverseTween(2f);
		Player.RunFor(1f);
		Near(1f, tween.transform.localScale.x);
		Player.RunFor(1.1f);
		Assert.Equal(Vector3.zero, tween.transform.localScale);

		tween.ReverseTween(0.5f);
		// With a reverse and then DelayTween, nothing is tweening at 0.9 s and the callback has
		// not run; by 3.2 s the scale is back at 2 and the callback has run once more.
		tween.DelayTween(1f, () => done++);
		Player.RunFor(0.9f);
		Assert.Equal(1, done);
		Assert.False(tween.IsTweening);
		Player.RunFor(2.3f);
		Assert.Equal(new Vector3(2, 2, 2), tween.transform.localScale);
		Assert.Equal(2, done);
	}

	[Fact]
	public void TweenScaleShownOnEnableInALaterSceneStartsFromItsStart()
	{
		// Five seconds of play and a new scene come first, so a tween timed from the start of play
		// would already be over.
		Player.RunFor(5f);
		Player.RegisterScene(1, () => { });
		SceneManager.LoadScene(1);
		Player.Frame();
		var go = new GameObject("Badge");
		go.SetActive(false);
		TweenScale tween = go.AddComponent<TweenScale>();
		Languages.SetField(tween, "animCurve", linear);
		Languages.SetField(tween, "to", Vector3.one);
		Languages.SetField(tween, "showOnEnable", true);
		// showOnEnable starts the tween on activation, from small towards to = one.
		go.SetActive(true);

		Player.RunFor(0.1f);
		Assert.InRange(go.transform.localScale.x, 0.05f, 0.5f);
		Player.RunFor(0.5f);
		Assert.Equal(Vector3.one, go.transform.localScale);
	}

	[Fact]
	public void ImageAlphaFadesOutVolumeFadesInRealTimeAndShakeJittersInThePlane()
	{
		TweenImageAlpha fade = Make<TweenImageAlpha>();
		CanvasRenderer canvasRenderer = fade.GetComponent<Image>().canvasRenderer;
		Player.RunFor(1.5f);
		// With the component's own settings, alpha is about 0.5 at 1.5 s and 0 by 3.1 s.
		Near(0.5f, canvasRenderer.GetAlpha());
		Player.RunFor(1.6f);
		Assert.Equal(0f, canvasRenderer.GetAlpha());
		fade.gameObject.SetActive(false);
		// Disabling and enabling the object starts the fade over.
		fade.gameObject.SetActive(true);
		Player.RunFor(1.5f);
		Near(0.5f, canvasRenderer.GetAlpha());

		TweenVolume volume = new GameObject("Music", typeof(WelrinorAudioSource), typeof(TweenVolume)).GetComponent<TweenVolume>();
		AudioSource music = volume.GetComponent<AudioSource>();
		volume.GetComponent<WelrinorAudioSource>().Play(AudioClip.Create("music", 44100, 1, 44100, false), loop: true);
		// With timeScale at 0 the volume still falls from 1 to 0 over 2 s, so this tween runs on
		// real time.
		Time.timeScale = 0f;
		volume.StartTween(1f, 0f, 2f);
		Player.RunFor(1f);
		Near(0.5f, music.volume);
		Player.RunFor(1.1f);
		Assert.Equal(0f, music.volume);

		var panel = new GameObject("Panel", typeof(RectTransform));
		panel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(100, 50, 3);
		ShakeEffectUI shake = panel.AddComponent<ShakeEffectUI>();
		Languages.SetField(shake, "factor", 5f);
		Player.Frame();
		// Before shake is set, the panel stays where it was placed.
		Assert.Equal(new Vector3(100, 50, 3), panel.transform.localPosition);
		shake.shake = true;
		for (int i = 0; i < 10; i++)
		{
			Player.Frame();
			Vector3 p = panel.transform.localPosition;
			Assert.InRange(p.x, 95f, 105f);
			Assert.InRange(p.y, 45f, 55f);
			// Each shaken frame stays within the factor of 5 around (100, 50), and z is 0 rather
			// than the 3 it was given.
			Assert.Equal(0f, p.z);
		}
	}
}
