using UnityEngine;
using Welrinor;

/// <summary>
/// The bubbles' sprites, in the order of their colour index (yellow, pink, green, ...).
/// </summary>
public class BubbleHolder : WelrinorSingletonSafe<BubbleHolder>
{
	public Sprite[] BubbleSprites;
}
