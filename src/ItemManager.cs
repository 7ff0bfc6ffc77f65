using System;
using UnityEngine;
using Welrinor;

/// <summary>
/// The player's items, kept in PlayerPrefs.
/// </summary>
public class ItemManager : WelrinorSingleton<ItemManager>, IUpdate
{
	const string GEMS_KEY = "Gems";
	const string LIFES_KEY = "Lifes";
	const string LIFE_TIME_KEY = "LifeTime";

	public static event Action GemsChanged;
	public static event Action LifeChanged;

	public static int Gems
	{
		get { return PlayerPrefs.GetInt(GEMS_KEY, 0); }
	}

	public static int CapOfLife
	{
		get { return AppConfig.INITIAL_LIFE_CAP; }
	}

	/// <summary>
	/// The lives saved, and one more for each AppConfig.LIFE_TIMER_SEC on the game's clock since the saved count went
	/// below full, up to the cap. A fresh save has full lives.
	/// </summary>
	public static int Lifes
	{
		get
		{
			int saved = PlayerPrefs.GetInt(LIFES_KEY, CapOfLife);
			if (saved >= CapOfLife)
				return saved;
			return Mathf.Min(CapOfLife, saved + (int)(SecondsSinceLifeTime() / AppConfig.LIFE_TIMER_SEC));
		}
	}

	static double SecondsSinceLifeTime()
	{
		long ticks = long.Parse(PlayerPrefs.GetString(LIFE_TIME_KEY, UnbiasedTime.Instance.Now().Ticks.ToString()));
		return (UnbiasedTime.Instance.Now() - new DateTime(ticks)).TotalSeconds;
	}

	/// <summary>
	/// While set, playing costs no life.
	/// </summary>
	public bool HasInfiniteLife { get; set; }

	int announcedLifes;

	/// <summary>
	/// From now on, lives regained on the clock are announced through LifeChanged, checked every second.
	/// </summary>
	public void Initialize()
	{
		announcedLifes = Lifes;
		WelrinorUpdateManager.Register(this, 1f);
	}

	void IUpdate.WelrinorUpdate()
	{
		int lifes = Lifes;
		if (lifes == announcedLifes)
			return;
		announcedLifes = lifes;
		if (LifeChanged != null)
			LifeChanged();
	}

	/// <summary>
	/// Spends lives, none while they are infinite; the timer of the next life starts when lives drop below full.
	/// </summary>
	public void SpendLife(int amount)
	{
		if (!HasInfiniteLife)
			AddLife(-Mathf.Min(amount, Lifes));
	}

	public void AddGems(int amount, ReasonLabel reason)
	{
		PlayerPrefs.SetInt(GEMS_KEY, Gems + amount);
		if (GemsChanged != null)
			GemsChanged();
	}

	/// <summary>
	/// Spends the gems if the player has them; false, spending nothing, when short.
	/// </summary>
	public bool TrySpendGems(int amount, ReasonLabel reason)
	{
		if (Gems < amount)
			return false;
		AddGems(-amount, reason);
		return true;
	}

	public int GetLife()
	{
		return Lifes;
	}

	public bool IsLifeFull()
	{
		return Lifes >= CapOfLife;
	}

	/// <summary>
	/// Adds lives up to the cap. The timer of the next life keeps running; it starts when lives drop below full.
	/// </summary>
	public void AddLife(int count)
	{
		int lifes = Lifes;
		DateTime now = UnbiasedTime.Instance.Now();
		DateTime since = lifes >= CapOfLife ? now : now.AddSeconds(-(SecondsSinceLifeTime() % AppConfig.LIFE_TIMER_SEC));
		PlayerPrefs.SetString(LIFE_TIME_KEY, since.Ticks.ToString());
		PlayerPrefs.SetInt(LIFES_KEY, Mathf.Min(CapOfLife, lifes + count));
		announcedLifes = Lifes;
		if (LifeChanged != null)
			LifeChanged();
	}

	/// <summary>
	/// How long until lives are full again; zero when they are.
	/// </summary>
	public TimeSpan GetTimeToFullLife()
	{
		int missing = CapOfLife - Lifes;
		if (missing <= 0)
			return TimeSpan.Zero;
		return TimeSpan.FromSeconds(missing * AppConfig.LIFE_TIMER_SEC - SecondsSinceLifeTime() % AppConfig.LIFE_TIMER_SEC);
	}
}
