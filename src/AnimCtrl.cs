using Spine.Unity;

/// <summary>
/// Looks up the animations a Spine skeleton has.
/// </summary>
public static class AnimCtrl
{
	public static bool IsValidAnimation(this SkeletonAnimation skeleton, string animName)
	{
		return FindAnimation(skeleton, animName) != null;
	}

	/// <summary>
	/// The animation's length in seconds; 0 when the skeleton has no such animation.
	/// </summary>
	public static float GetAnimationDuration(this SkeletonAnimation skeleton, string animName)
	{
		Spine.Animation animation = FindAnimation(skeleton, animName);
		return animation != null ? animation.Duration : 0f;
	}

	static Spine.Animation FindAnimation(SkeletonAnimation skeleton, string animName)
	{
		if (skeleton == null || skeleton.skeletonDataAsset == null || string.IsNullOrEmpty(animName))
			return null;
		return skeleton.skeletonDataAsset.GetSkeletonData(true).FindAnimation(animName);
	}
}
