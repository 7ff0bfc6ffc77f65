using UnityEngine;

/// <summary>
/// The cannon the bubbles are shot from; the particles under it glow in the colour of its shot.
/// </summary>
public class Canon : MonoBehaviour
{
	/// <summary>
	/// A colour for each shot, in the order of <see cref="Bubble.ShotColorIndex"/>.
	/// </summary>
	[SerializeField] Color[] particleColors;

	public void UpdateParticleColor(int bubbleId)
	{
		foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>(true))
		{
			ParticleSystem.MainModule main = particle.main;
			main.startColor = particleColors[Bubble.ShotColorIndex(bubbleId)];
		}
	}
}
