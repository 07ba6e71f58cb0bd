/*
 * Static helpers for Unity code that remap numbers, parse and format dates and time spans, build
 * localized "how long ago" text, and turn bytes into floats. The relative-time methods parse a
 * server timestamp with an exact pattern and compare it with DateTime.Now. They then choose a day,
 * hour or minute phrase whose unit words come from LanguageSetting.getString. The online-status
 * variant wraps its text in "[rrggbb]…[-]" colour tags and uses
 * ConfigSetting.MINUTES_DETERMINE_ONLINE as the online cutoff.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public static class ConverterUtility {

    /// <summary>
    /// remap a value
    /// </summary>
	public static float Remap(float value, float originalFrom, float originalTo, float targetFrom, float targetTo) {
        // Linear mapping, for example value 5 from 0..10 to 0..100 gives 50. If originalFrom
        // equals originalTo, the float division yields Infinity or NaN instead of throwing.
        return (value - originalFrom) / (originalTo - originalFrom) * (targetTo - targetFrom) + targetFrom;
    }

    /// <summary>
    /// The null format provider makes ParseExact use the current culture. Input that does not match
    /// the pattern exactly throws FormatException.
    /// </summary>
    public static DateTime getDateTime(this string input_date, string pattern = "yyyy-MM-dd HH:mm:ss")
    {
        // pattern = "yyyy-MM-dd HH:mm:ss" depend on format
        return DateTime.ParseExact(input_date, pattern, null);
    }

    public static string getDateTimeInString(DateTime input_date, string pattern = "yyyy-MM-dd HH:mm:ss")
    {
        // The pattern is spliced into a composite format item, so a pattern containing braces
        // breaks the format string.
        return string.Format("{0:" + pattern + "}", input_date);

    }

    public static TimeSpan getTimeSpan(this string input_time)
    {
        // Expects exactly "h:m:s", for example "01:30:15" gives 1h 30m 15s. Fewer than three parts
        // throws IndexOutOfRangeException, and non-numeric parts throw FormatException.
        return new TimeSpan(Int32.Parse(input_time.Split(':')[0]), Int32.Parse(input_time.Split(':')[1]), Int32.Parse(input_time.Split(':')[2]));
    }

    public static string getStringOfTimeSpan(TimeSpan input_time, string type)
    {
        switch (type)
        {
            case "chinese":
                return string.Format("{0}" + LanguageSetting.getString("DATE_DAY") + "{1}" + LanguageSetting.getString("DATE_HOUR") + "{2}" + LanguageSetting.getString("DATE_MINUTE") + "{3}" + LanguageSetting.getString("DATE_SECOND"),
                    input_time.Days, input_time.Hours, input_time.Minutes, input_time.Seconds);

            case "colon":
                return string.Format("{0}:{1:00}:{2:00}:{3:00}", input_time.Days, input_time.Hours, input_time.Minutes, input_time.Seconds);

            case "colon_min_second":
                // Total minutes are truncated, so 1h 5m 30s (65.5 minutes) prints "65:30". Abs
                // drops the sign of negative spans.
                return string.Format("{0:00}:{1:00}", Math.Abs((int)input_time.TotalMinutes), Math.Abs(input_time.Seconds));

            default:
                return string.Format("{0}" + LanguageSetting.getString("DATE_DAY") + " {1:00}H {2:00}M {3:00}S", input_time.Days, input_time.Hours, input_time.Minutes, input_time.Seconds);
        }
    }
    /// <summary>
    /// get determine string of status user last online time
    /// </summary>
    public static string getOnlineHowManyDaysAgo(string server_date, bool return_time_ago = true, string reserve_word = null, string online_text_color = "00ff00", string offline_text_color = "AAAAAA", string pattern = "yyyy-MM-dd HH:mm:ss")
    {
        if (reserve_word == null)
            reserve_word = LanguageSetting.getString("TEXT_LAST_ONLINE");

        DateTime dt = DateTime.ParseExact(server_date, pattern, null);
        // The difference is negative for past timestamps. It is turned into a string here and
        // parsed back below.
        string time = (dt - DateTime.Now).TotalDays.ToString();

        if (return_time_ago)
        {
            // A date 3.4 days ago gives -3.4, which rounds to -3 and then to 3 days. Anything
            // within about half a day rounds to 0 and falls through to the minute logic.
            int days = Math.Abs((int)Mathf.Round(float.Parse(time)));
            if (days > 0)
            {
                return "[" + offline_text_color + "]" + reserve_word + days + LanguageSetting.getString("DATE_DAY") + LanguageSetting.getString("TEXT_BEFORE") + "[-]";
            }
            else
            {
                // Negating makes past times positive, for example 0.2 days ago gives 288 minutes,
                // which prints as 4 hours because of integer division below.
                int minutes = (int)Mathf.Round((float)TimeSpan.FromDays(-float.Parse(time)).TotalMinutes);
                if (minutes >= 60)
                {
                    return "[" + offline_text_color + "]" + reserve_word + minutes / 60 + LanguageSetting.getString("DATE_HOUR") + LanguageSetting.getString("TEXT_BEFORE") + "[-]";
                }
                else
                {
                    // Under an hour, only minutes below the configured cutoff count as online.
                    // Otherwise the exact minute count is shown.
                    if (minutes < ConfigSetting.MINUTES_DETERMINE_ONLINE)
                        return "[" + online_text_color + "]" + reserve_word + LanguageSetting.getString("STATUS_ONLINE") + "[-]";
                    else
                        return "[" + offline_text_color + "]" + reserve_word + minutes + LanguageSetting.getString("DATE_MINUTE") + LanguageSetting.getString("TEXT_BEFORE")  + "[-]";
                }
            }
        }
        else
        {
            // With return_time_ago false, the result is only an online or offline label based on
            // the same minute cutoff, with no day or hour text.
            int minutes = (int)Mathf.Round((float)TimeSpan.FromDays(-float.Parse(time)).TotalMinutes);
            if (minutes < ConfigSetting.MINUTES_DETERMINE_ONLINE)
                return "[" + online_text_color + "]" + reserve_word + LanguageSetting.getString("STATUS_ONLINE") + "[-]";
            else
                return "[" + offline_text_color + "]" + reserve_word + LanguageSetting.getString("STATUS_OFFLINE") + "[-]";
        }

    }

    public static string getHowManyDaysAgo(string server_date, string pattern = "yyyy-MM-dd HH:mm:ss")
    {
        DateTime dt = DateTime.ParseExact(server_date, pattern, null);
        string time = (dt - DateTime.Now).TotalDays.ToString();

        // Uses the same rounding as the online variant, so any gap under about half a day is
        // reported in hours or minutes.
        int days = Math.Abs((int)Mathf.Round(float.Parse(time)));
        if (days > 0)
        {
            return days + LanguageSetting.getString("DATE_DAY") + LanguageSetting.getString("TEXT_BEFORE");
        }
        else
        {
            int minutes = (int)Mathf.Round((float)TimeSpan.FromDays(-float.Parse(time)).TotalMinutes);
            if (minutes >= 60)
            {
                return minutes / 60 + LanguageSetting.getString("DATE_HOUR") + LanguageSetting.getString("TEXT_BEFORE");
            }
            else
            {
                return minutes  + LanguageSetting.getString("DATE_MINUTE") + LanguageSetting.getString("TEXT_BEFORE");
            }
        }
        
    }

    public static string getHowManyDaysLater(string server_date, string pattern = "yyyy-MM-dd HH:mm:ss")
    {
        DateTime dt = DateTime.ParseExact(server_date, pattern, null);
        string time = (dt - DateTime.Now).TotalDays.ToString();

        // Abs makes past dates also read as "N days" with the after suffix.
        int days = Math.Abs((int)Mathf.Round(float.Parse(time)));
        return days + LanguageSetting.getString("DATE_DAY") + LanguageSetting.getString("TEXT_AFTER");
    }

    public static float[] ConvertByteToFloat(byte[] array)
    {
        // Each float takes 4 bytes, and trailing bytes beyond a multiple of 4 are ignored, for
        // example 10 bytes give 2 floats.
        float[] floatArr = new float[array.Length / 4];
        for (int i = 0; i < floatArr.Length; i++)
        {
            if (BitConverter.IsLittleEndian)
                Array.Reverse(array, i * 4, 4);
            floatArr[i] = BitConverter.ToSingle(array, i * 4);
        }
        return floatArr;
    }

    public static int getDetermineDeviceType()
    {
        int iOS = 1;
        int android = 2;

        int result = iOS;

        result = android;


        return result;
    }

    public static double RoundUp(double input, int places)
    {
        double multiplier = Math.Pow(10, Convert.ToDouble(places));
        // Always rounds toward positive infinity at the given decimal place, for example 1.231
        // with 2 places gives 123.1, then 124, then 1.24.
        return Math.Ceiling(input * multiplier) / multiplier;
    }
}
