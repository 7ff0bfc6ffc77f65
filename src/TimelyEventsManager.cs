/*
 * Keeps a static table of timed bonus events, indexed by the BonusEvents value and built on first
 * access to BonusEventInfo. Each state loads its next fire time from ObscuredPrefs under its key.
 * ResetTime moves that time forward by the event's delay from UnbiasedTime's clock and saves it.
 * CheckVisibility reports an event as available once that time has passed.
 */
using System;
using System.Globalization;
using CodeStage.AntiCheat.ObscuredTypes;

public class TimelyEventsManager
{
    public class PlayerPrefsKeys
    {
        public const string LIFE_KEY = "LIFE_KEY";
    }

    public class RefreshTime
    {
        /// <summary>
        /// This value is in seconds, since it becomes refreshDelayInSeconds.
        /// </summary>
        public const float LIFE_TIME = 1000f;
    }

    public enum BonusEvents
    {
        None = 0, Life,
    }

    static BonusEventState[] bonusEventInfo = null;

    public static BonusEventState[] BonusEventInfo
    {
        get
        {
            if (bonusEventInfo == null)
            {
                Initilize();
            }

            return bonusEventInfo;
        }
    }

    public static void Initilize()
    {
        // Each entry sits at its enum value's position, with None at 0 and Life at 1, because
        // every lookup indexes the array by casting the enum.
        bonusEventInfo = new BonusEventState[] { new BonusEventState(BonusEvents.None, 0, null, 0), new BonusEventState(BonusEvents.Life, 1, PlayerPrefsKeys.LIFE_KEY, RefreshTime.LIFE_TIME) };
    }
    public static DateTime GetNextFireTime(BonusEvents bonusEventValue) { return BonusEventInfo[(int)bonusEventValue].nextTime; }
    /// <summary>
    /// None is always visible; any other event is hidden while its next time is still ahead of now.
    /// </summary>
    public static bool CheckVisibility(BonusEvents bonusEventValue) { BonusEventState tempState = BonusEventInfo[(int)bonusEventValue]; if (bonusEventValue != BonusEvents.None && tempState.nextTime > UnbiasedTime.Instance.Now()) return false; return true; }

    public static void ResetTime(BonusEvents eventName) { ResetTime((int)eventName); }

    /// <summary>
    /// Reads the field directly rather than BonusEventInfo, so the table must already exist; if it
    /// doesn't, the field is null and indexing it throws. For example, after this call Life becomes
    /// visible again 1000 seconds later.
    /// </summary>
    public static void ResetTime(int index)
    {
        bonusEventInfo[index].nextTime = UnbiasedTime.Instance.Now().AddSeconds(bonusEventInfo[index].refreshDelayInSeconds);

        if (bonusEventInfo[index].key != null)
        {
            ObscuredPrefs.SetString(bonusEventInfo[index].key, bonusEventInfo[index].nextTime.ToString(CultureInfo.InvariantCulture));
        }
    }

    public class BonusEventState
    {
        public BonusEvents eventName;
        public ObscuredInt numCoins;
        public DateTime nextTime;
        public string key;
        public float refreshDelayInSeconds;

        public BonusEventState(BonusEvents eventName, ObscuredInt numCoins, string key, float refreshDelayInSeconds)
        {
            this.eventName = eventName;
            this.numCoins = numCoins;
            this.key = key;
            // Without a key (None), or when no value is saved, the next time defaults to now, so the
            // event is available at once. The time is stored and parsed in the invariant culture, so a
            // change of the device's culture does not change it.
            this.nextTime = key == null ? UnbiasedTime.Instance.Now() : DateTime.Parse(ObscuredPrefs.GetString(key, UnbiasedTime.Instance.Now().ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
            this.refreshDelayInSeconds = refreshDelayInSeconds;
        }
    }
}
