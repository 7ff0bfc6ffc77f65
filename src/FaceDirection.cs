/// <summary>
/// The way a bird's art faces while it flies.
/// </summary>
public enum FaceDirection
{
	LEFT,
	RIGHT
}
