/*
 * Extension methods that turn the game's enums into display text and sort their members into
 * groups. They also supply small helpers that find transforms, weight lists, reverse text for
 * right-to-left languages, parse enums, and format collections and times for the log. Name and
 * description lookups go through TextStrings except where noted, and an unmatched value returns an
 * empty string.
 */
using System;
using Google2u;
using Welrinor;

public static class Extensions 
{
    /// <summary>
    /// The Plus Balls text is a format filled with PLUS_BALLS_BOOST_BALLS, so the count shown
    /// follows that constant. A boost without a case logs an error and returns an empty string.
    /// </summary>
    public static string GetName( this BoostType boost )
    {
        switch( boost ) 
        {
        case BoostType.Arrow:       return TextStrings.Get( Localization.rowIds.ID_ARROW ); 
        case BoostType.Magic:       return TextStrings.Get( Localization.rowIds.ID_MAGIC );  
        case BoostType.Bomb:        return TextStrings.Get( Localization.rowIds.ID_BOMB );      
        case BoostType.PeekUp:      return TextStrings.Get( Localization.rowIds.ID_PEEK );  
        case BoostType.ThreeBubbles:return TextStrings.Get( Localization.rowIds.ID_THREE_BUBBLE ); 
        case BoostType.DoubleScore: return TextStrings.Get( Localization.rowIds.ID_DOUBLE_SCORE ); 
        case BoostType.PlusBalls:   return TextStrings.GetFmt( Localization.rowIds.ID_PLUS_BALLS, AppConfig.PLUS_BALLS_BOOST_BALLS);
        case BoostType.Snake:       return TextStrings.Get( Localization.rowIds.ID_SNAKE );     
        case BoostType.Fireball:    return TextStrings.Get( Localization.rowIds.ID_FIREBALL );  
        case BoostType.Splash:      return TextStrings.Get( Localization.rowIds.ID_SPLASH ); 
        }
        WelrinorLog.Error( "Unknown Boost Get Name: " + boost );
        return string.Empty;
    }

    /// <summary>
    /// The cases match GetName, except that the Peek boost reads a description row rather than a
    /// details row.
    /// </summary>
    public static string GetDescription( this BoostType boost )
    {
        switch( boost ) 
        {
        case BoostType.Arrow:       return TextStrings.Get( Localization.rowIds.ID_ARROW_DETAILS );
        case BoostType.DoubleScore: return TextStrings.Get( Localization.rowIds.ID_DOUBLE_SCORE_DETAILS );
        case BoostType.Splash:      return TextStrings.Get( Localization.rowIds.ID_SPLASH_DETAILS );
        case BoostType.PlusBalls:   return TextStrings.GetFmt( Localization.rowIds.ID_PLUS_BALLS_DETAILS, AppConfig.PLUS_BALLS_BOOST_BALLS);
        case BoostType.Magic:       return TextStrings.Get( Localization.rowIds.ID_MAGIC_DETAILS );
        case BoostType.Bomb:        return TextStrings.Get( Localization.rowIds.ID_BOMB_DETAILS );
        case BoostType.Fireball:    return TextStrings.Get( Localization.rowIds.ID_FIREBALL_DETAILS );
        case BoostType.Snake:       return TextStrings.Get( Localization.rowIds.ID_SNAKE_DETAILS );
        case BoostType.PeekUp:      return TextStrings.Get( Localization.rowIds.ID_PEEK_DESCRIPTION );
        case BoostType.ThreeBubbles:return TextStrings.Get ( Localization.rowIds.ID_THREE_BUBBLE_DETAILS ); 
        }
        WelrinorLog.Error( "Unknown Boost Get Description: " + boost );
        return string.Empty;
    }
    //------------ Monster Themes
    public static string GetName( this EnemyTheme theme )
    {
        // Named enemies read the row's "EN" column directly instead of going through TextStrings,
        // so their names do not follow the chosen language. Only Random is looked up through
        // TextStrings, and any other value returns an empty string without logging.
        switch( theme )
        {
            case EnemyTheme.Minion_First:  return Localization.Instance.GetRow( Google2u.Localization.rowIds.ID_MINION1 ).GetStringData("EN");
            case EnemyTheme.Minion_Second: return Localization.Instance.GetRow( Google2u.Localization.rowIds.ID_MINION2 ).GetStringData("EN");
            case EnemyTheme.Minion_Third:  return Localization.Instance.GetRow( Google2u.Localization.rowIds.ID_MINION3).GetStringData("EN");
            case EnemyTheme.MiniBoss:  return Localization.Instance.GetRow( Google2u.Localization.rowIds.ID_MINI_BOSS).GetStringData("EN");
            case EnemyTheme.Boss:  return Localization.Instance.GetRow( Google2u.Localization.rowIds.ID_BOSS).GetStringData("EN");
            case EnemyTheme.Random:  return TextStrings.Get( Localization.rowIds.ID_RANDOM );            
        }
        return string.Empty;
    }

    public static string GetName( this CharacterTheme theme )
    {
        // This works like the enemy names: the four listed characters use the "EN" column and
        // Random uses TextStrings. Other characters, including PlrCharacter_5 to 7, return an
        // empty string.
        switch( theme )
        {
            case CharacterTheme.PlrCharacter_1:  return Localization.Instance.GetRow( Google2u.Localization.rowIds.ID_PLY_CHARACTER1).GetStringData("EN");
            case CharacterTheme.PlrCharacter_2:  return Localization.Instance.GetRow( Google2u.Localization.rowIds.ID_PLY_CHARACTER2).GetStringData("EN");
            case CharacterTheme.PlrCharacter_3:  return Localization.Instance.GetRow( Google2u.Localization.rowIds.ID_PLY_CHARACTER3).GetStringData("EN");
            case CharacterTheme.PlrCharacter_4:  return Localization.Instance.GetRow( Google2u.Localization.rowIds.ID_PLY_CHARACTER4).GetStringData("EN");            
            case CharacterTheme.Random:  return TextStrings.Get( Localization.rowIds.ID_RANDOM );   
        }
        return string.Empty;
    }

    public static string GetName( this Animals me )
    {
        // Only the four background creatures have names; any other value logs an error.
        switch( me )
        {
        case Animals.Bg_Creature_1:  return TextStrings.Get(Localization.rowIds.ID_BIRDY_BLUE_ANI);
        case Animals.Bg_Creature_2   :  return TextStrings.Get(Localization.rowIds.ID_BIRDY_BLUE_DRAWING_ANI);
        case Animals.Bg_Creature_3: return TextStrings.Get(Localization.rowIds.ID_BIRDY_GREEN_ANI);
        case Animals.Bg_Creature_4: return TextStrings.Get(Localization.rowIds.ID_BIRDY_RED_ANI);
        } 

        WelrinorLog.Error( "GetName Animal item theme: " + me );
        return string.Empty;
    }

    public static string GetName( this RescueBirdTheme me )
    {
        // The six fly-away birds and the two attacking birds each have a row; other values log an
        // error and return an empty string.
        switch( me )
        {
            case RescueBirdTheme.FlyAway_Bird_Pink:  return TextStrings.Get(Localization.rowIds.ID_RESCUE_PINK);
            case RescueBirdTheme.FlyAway_Bird_Green:  return TextStrings.Get(Localization.rowIds.ID_RESCUE_GREEN);
            case RescueBirdTheme.FlyAway_Bird_Purple:  return TextStrings.Get(Localization.rowIds.ID_RESCUE_PURPLE);
            case RescueBirdTheme.FlyAway_Bird_Blue:  return TextStrings.Get(Localization.rowIds.ID_RESCUE_BLUE);
            case RescueBirdTheme.FlyAway_Bird_Red:  return TextStrings.Get(Localization.rowIds.ID_RESCUE_RED);
            case RescueBirdTheme.FlyAway_Bird_Yellow:  return TextStrings.Get(Localization.rowIds.ID_RESCUE_YELLOW);
            case RescueBirdTheme.Attacking_Bird_First :  return TextStrings.Get(Localization.rowIds.ID_RESCUE_ATTACK_ONE);
            case RescueBirdTheme.Attacking_Bird_Second:  return TextStrings.Get(Localization.rowIds.ID_RESCUE_ATTACK_TWO);
        }

        WelrinorLog.Error( "GetName baby bird theme: " + me );
        return string.Empty;
    }

    public static bool IsSpecific( this CharacterTheme character )
    {
        // True for the seven numbered characters; Random and any other value give false.
        return character == CharacterTheme.PlrCharacter_4 
        || character == CharacterTheme.PlrCharacter_5
        || character == CharacterTheme.PlrCharacter_3
        || character == CharacterTheme.PlrCharacter_1
        || character == CharacterTheme.PlrCharacter_2
        || character == CharacterTheme.PlrCharacter_6
        || character == CharacterTheme.PlrCharacter_7;
    }

    public static bool IsSpecific( this EnemyTheme dragon )
    {
        // True for the five named enemies; Random gives false.
        return dragon == EnemyTheme.Minion_First 
        || dragon == EnemyTheme.Minion_Second 
        || dragon == EnemyTheme.Minion_Third 
        || dragon == EnemyTheme.MiniBoss 
        || dragon == EnemyTheme.Boss;        
    }

    public static bool IsSpecific( this Animals anim )
    {
        // IsWalkAnimal returns false for every value, so this gives the same answer as IsFlyBird.
        return IsFlyBird(anim)  || IsWalkAnimal(anim);
    }

    public static bool IsDragonBird( this RescueBirdTheme bird )
    {
        // The attacking birds form their own group, apart from the six that IsFlyBird counts.
        return bird == RescueBirdTheme.Attacking_Bird_First
            || bird == RescueBirdTheme.Attacking_Bird_Second;
    }

    public static bool IsFlyBird( this RescueBirdTheme bird )
    {
        return bird == RescueBirdTheme.FlyAway_Bird_Blue
            || bird == RescueBirdTheme.FlyAway_Bird_Yellow
            || bird == RescueBirdTheme.FlyAway_Bird_Red
            || bird == RescueBirdTheme.FlyAway_Bird_Purple
            || bird == RescueBirdTheme.FlyAway_Bird_Pink
            || bird == RescueBirdTheme.FlyAway_Bird_Green;
    }  

    public static bool IsFlyBird( this Animals bird )
    {
        return bird == Animals.Bg_Creature_1
            || bird == Animals.Bg_Creature_2
            || bird == Animals.Bg_Creature_3
            || bird == Animals.Bg_Creature_4;
    }       

    public static bool IsWalkAnimal( this Animals animal )
    {
        return false;
    }    

    public static bool IsSpecific( this BoostType boost) 
    {
        // A boost counts when it is in either group, and the two groups share no member.
        return IsPreLevelBoost(boost) || IsGameplayBoost(boost);
    }          

    public static bool IsPreLevelBoost( this BoostType boost )
    {
        return boost == BoostType.DoubleScore
            || boost == BoostType.ThreeBubbles
            || boost == BoostType.Arrow
            || boost == BoostType.PlusBalls
            || boost == BoostType.Splash;
    }

    public static bool IsGameplayBoost( this BoostType boost )
    {
        return boost == BoostType.Magic
            || boost == BoostType.Bomb
            || boost == BoostType.PeekUp
            || boost == BoostType.Snake
            || boost == BoostType.Fireball;
    }    

    public static int GetBoostBubbleType( this BoostType boost )
    {
        // Only boosts that become a bubble map to a bubble id; Arrow or Splash, for example, give
        // -1.
        return boost == BoostType.Magic    ? BubbleIds.MAGIC
             : boost == BoostType.Bomb     ? BubbleIds.BOMB
             : boost == BoostType.Fireball ? BubbleIds.FIREBALL
             : boost == BoostType.Snake    ? BubbleIds.SNAKE : -1;
    }    

    /// <summary>
    /// The nearest descendant of that name, searching level by level; null when there is none.
    /// </summary>
    public static UnityEngine.Transform FindDeepChild( this UnityEngine.Transform parent, string name )
    {
        // Searches breadth-first through a queue: the parent itself is never compared, and within
        // one depth the first match in sibling order wins.
        var queue = new System.Collections.Generic.Queue<UnityEngine.Transform>();
        queue.Enqueue( parent );
        while( queue.Count > 0 )
        {
            // Every direct child of a dequeued transform is compared before any of its
            // grandchildren, which makes the nearest match win.
            UnityEngine.Transform current = queue.Dequeue();
            foreach( UnityEngine.Transform child in current )
            {
                if( child.name == name )
                    return child;
                queue.Enqueue( child );
            }
        }
        return null;
    }

    /// <summary>
    /// Adds the item n times, as a weight in a list picked from at random.
    /// </summary>
    public static void AddN<T>( this System.Collections.Generic.List<T> list, T item, int n )
    {
        // An n of zero or less adds nothing; AddN(a, 3) beside a single b makes a three times as
        // likely as b in a uniform pick.
        for( int i = 0; i < n; i++ )
            list.Add( item );
    }

    public static string Reverse( this string text )
    {
        // Reverses UTF-16 code units, e.g. "abc" becomes "cba"; a null string throws here.
        char[] chars = text.ToCharArray();
        Array.Reverse( chars );
        return new string( chars );
    }

    /// <summary>
    /// Reversed for a right-to-left language, so that text built left to right reads in order.
    /// </summary>
    public static string ValidateRTL( this string text )
    {
        // This reads TextStrings.IsRTL at the moment of the call, so text built before a language
        // change keeps its old order.
        return TextStrings.IsRTL ? text.Reverse() : text;
    }

    /// <summary>
    /// The enum member of that name.
    /// </summary>
    public static T ToEnum<T>( this string name ) where T : struct
    {
        // Enum.Parse here is case-sensitive and throws ArgumentException for a name that is not a
        // member; a numeric string is also accepted.
        return (T)Enum.Parse( typeof( T ), name );
    }

    /// <summary>
    /// A readable line of the items for the log, such as "[1, 2, 3]".
    /// </summary>
    public static string ToWelrinorString<T>( this System.Collections.Generic.IEnumerable<T> items )
    {
        // Each item is written through its own ToString, and a null item appears as an empty
        // entry; an empty sequence gives "[]".
        return "[" + string.Join( ", ", items ) + "]";
    }

    /// <summary>
    /// A readable line of the pairs for the log, such as "{101: 107, 102: 101}".
    /// </summary>
    public static string ToWelrinorString<K, V>( this System.Collections.Generic.IDictionary<K, V> pairs )
    {
        // Pairs appear in the order the dictionary enumerates them, which need not be key order.
        return "{" + string.Join( ", ", System.Linq.Enumerable.Select( pairs, pair => pair.Key + ": " + pair.Value ) ) + "}";
    }

    /// <summary>
    /// A countdown as hours, minutes and seconds, such as "01:05:09".
    /// </summary>
    public static string ToWelrinorString( this TimeSpan time )
    {
        // Hours come from TotalHours, so whole days fold into them: 26 hours and 5 minutes shows
        // "26:05:00".
        return string.Format( "{0:00}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds );
    }
}
