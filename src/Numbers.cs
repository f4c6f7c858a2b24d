/*
 * Formats a count of seconds as a short duration string through the static SecToString; the Unity
 * callbacks are empty.
 */
using UnityEngine;

public class Numbers : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Splits sec into days, hours, minutes and seconds, then prints at most the two largest units.
    /// For example, 90061 gives "1d 1h", 3605 gives "1h " because seconds are dropped when minutes
    /// are 0, and 125 gives "2m 5s".
    /// </summary>
    public static string SecToString(int sec)
    {
        const int secInDay = 86400;
        const int secInHour = 3600;
        const int secInMin= 60;
        int remainder = sec;

        int days = remainder/secInDay;
        if(days >0)
        {
            remainder -= days * secInDay;
        }
        int hours = remainder/ secInHour;
        if(hours>0)
        {
            remainder -= hours * secInHour;
        }
        int minutes  = remainder / secInMin;
        if(minutes >0)
        {
            remainder -= minutes * secInMin;
        }
        // Negative input passes none of the unit checks, so -100 yields "-100s".
        int seconds = remainder;

        if(days> 0)
        {
            return days.ToString() + "d " + ((hours!= 0)? (hours.ToString() + "h"):string.Empty);
        }

        if(hours>0)
        {
            return hours.ToString() + "h " + ((minutes != 0)? (minutes.ToString() + "m " + seconds.ToString() + "s"): string.Empty);
        }

        if(minutes > 0)
        {
            return minutes.ToString() + "m " + ((seconds != 0)? (seconds.ToString() + "s"):string.Empty);
        }

        return seconds.ToString() + "s";
    }
}
