/*
 * A scene singleton holding map button theme sets and looping game views set in the inspector.
 */
using UnityEngine;
using Welrinor;

public class ViewManager : WelrinorSingletonSafe<ViewManager>
{
	public SpriteLoader.LevelButtonThemeSet[] mapButtonThemeSet;

	[Header("Looping Views")]
	public GameViewLoop[] gameViewsLoop;
}
