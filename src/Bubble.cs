using UnityEngine;

/// <summary>
/// A bubble of the board.
/// </summary>
public class Bubble : MonoBehaviour
{
	/// <summary>
	/// Draws the bubble's sprites at that order of their layer.
	/// </summary>
	public void UpdateRenderingOrder(int order)
	{
		foreach (SpriteRenderer sprite in GetComponentsInChildren<SpriteRenderer>(true))
			sprite.sortingOrder = order;
	}

	/// <summary>
	/// The bubble's look for each id, from id 1: the colours 1 to 7, then the special bubbles at their ids.
	/// </summary>
	[SerializeField] Sprite[] sprites;
	/// <summary>
	/// The object under the bubble that shows its power (fire, vine), hidden while it has none.
	/// </summary>
	[SerializeField] Animator power;

	/// <summary>
	/// The bubble's colour (1 to 7) or special bubble id; -1 for an empty place.
	/// </summary>
	public int ID { get; private set; }
	/// <summary>
	/// What the bubble holds, e.g. BubbleSpecialIds.RESCUE_BIRD; 0 for nothing.
	/// </summary>
	public int special { get; private set; }
	/// <summary>
	/// The power object the bubble was last given, null before any.
	/// </summary>
	public GameObject ShowingPower { get; private set; }

	/// <summary>
	/// The bubble takes that id: a colour 1 to 7, -1 (empty, nothing shown), a special bubble id, or colour × 100 + what
	/// it holds (301: a colour 3 bubble holding a bird). animate asks for the change to be played; every caller
	/// changes the bubble at once, and so does this.
	/// </summary>
	public void SetBubbleColor(int id, bool animate)
	{
		ID = id > 100 ? id / 100 : id;
		special = id > 100 ? id % 100 : 0;
		GetComponent<SpriteRenderer>().sprite = ID == -1 ? null : sprites[ID - 1];
	}

	/// <summary>
	/// The bubble catches fire, the index-th of its line (the tutorials light them one by one).
	/// </summary>
	public void SetFire(int index)
	{
		ShowPower("Fire");
	}

	/// <summary>
	/// The snake's vine wraps the bubble, as part index of a vine that long.
	/// </summary>
	public void SetSnake(int index, int length)
	{
		ShowPower("Snake");
	}

	void ShowPower(string state)
	{
		power.gameObject.SetActive(true);
		power.Play(state);
		ShowingPower = power.gameObject;
	}

	/// <summary>
	/// The place of a shot's colour in a list of colours: the colours 1 to 7 at 0 to 6, then magic, bomb, fireball and
	/// snake.
	/// </summary>
	public static int ShotColorIndex(int id)
	{
		return id == BubbleIds.MAGIC ? 7 : id == BubbleIds.BOMB ? 8 : id == BubbleIds.FIREBALL ? 9 : id == BubbleIds.SNAKE ? 10 : id - 1;
	}
}
