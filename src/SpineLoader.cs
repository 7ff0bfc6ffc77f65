using Spine.Unity;
using UnityEngine;
using Welrinor;

/// <summary>
/// Loads the themes' Spine skeletons from Resources, by theme name.
/// </summary>
public class SpineLoader : WelrinorSingleton<SpineLoader>
{
	public SkeletonDataAsset GetSkeletonData(CharacterTheme theme)
	{
		return Load("Players/" + theme);
	}

	public SkeletonDataAsset GetSkeletonData(EnemyTheme theme)
	{
		return Load("Enemies/" + theme);
	}

	public SkeletonDataAsset GetSkeletonData(RescueBirdTheme theme)
	{
		return Load("Birds/" + theme);
	}

	SkeletonDataAsset Load(string name)
	{
		return Resources.Load<SkeletonDataAsset>("Spine/" + name);
	}
}
