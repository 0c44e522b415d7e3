/*
 * Tracks, for each daily reward, the last date it was recorded and whether the local date has
 * moved to a new day since then. A lazily created single instance caches four date strings. On its
 * first call, each Check method loads its string from PlayerPrefs, or a year-1 default when the
 * key is absent, along with the matching counter. It then compares that string against
 * DateTime.Now. Callers write the new date back to PlayerPrefs themselves, because these methods
 * never update the cached fields.
 */
using System;
using UnityEngine;


public class DateInfo
{
    /// <summary>
    /// Created on the first read of Instance and kept for the rest of the process.
    /// </summary>
    private static DateInfo instance;
    public string dateTime;
    public int signedCount;
    public string lookAdDate;
    public string shareGameDate;
    public string loginGameDate;

    public static DateInfo Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DateInfo();
            }
            return instance;
        }
    }

    public bool CheckDateTime()
    {
        if (dateTime == null)
        {
            // This only runs while the field is null, so PlayerPrefs is read once per process. A
            // missing key yields year 1, which makes the first check report a new day.
            dateTime = PlayerPrefs.HasKey("DateTime")?PlayerPrefs.GetString("DateTime"): new DateTime(1, 1, 1).ToString();
            signedCount = PlayerPrefs.HasKey("SignedCount")?PlayerPrefs.GetInt("SignedCount") : 0;
        }
        DateTime nowTime = DateTime.Now;
        DateTime time = DateTime.Parse(dateTime);
        bool isNewDay = false;
        // The result is true when the year, month or day of now is greater than the stored one.
        // Example: stored day 31 of one month, now day 1 of the next. The day difference is -30
        // but the month difference is 1, so the result is true.
        isNewDay |= nowTime.Year - time.Year > 0;
        isNewDay |= nowTime.Month - time.Month > 0;
        isNewDay |= nowTime.Day - time.Day > 0;
        return isNewDay;
    }
    public bool CheckLookAdDateTime()
    {
        if (lookAdDate == null)
        {
            lookAdDate = PlayerPrefs.HasKey("LookAdDate") ? PlayerPrefs.GetString("LookAdDate") : new DateTime(1, 1, 1).ToString();
            // Restores the daily ad-view count along with the date, defaulting to 0.
            ReliveData.lookAdCount = PlayerPrefs.HasKey("LookAdCount") ? PlayerPrefs.GetInt("LookAdCount") : 0;
        }
        DateTime nowTime = DateTime.Now;
        DateTime time = DateTime.Parse(lookAdDate);
        bool isNewDay = false;
        isNewDay |= nowTime.Year - time.Year > 0;
        isNewDay |= nowTime.Month - time.Month > 0;
        isNewDay |= nowTime.Day - time.Day > 0;
        return isNewDay;
    }
    public bool CheckShareGameDateTime()
    {
        if (shareGameDate == null)
        {
            shareGameDate = PlayerPrefs.HasKey("ShareGameDate") ? PlayerPrefs.GetString("ShareGameDate") : new DateTime(1, 1, 1).ToString();
            // Restores the daily share count, defaulting to 0.
            ReliveData.shareCount = PlayerPrefs.HasKey("ShareCount") ? PlayerPrefs.GetInt("ShareCount") : 0;
        }
        DateTime nowTime = DateTime.Now;
        DateTime time = DateTime.Parse(shareGameDate);
        bool isNewDay = false;
        isNewDay |= nowTime.Year - time.Year > 0;
        isNewDay |= nowTime.Month - time.Month > 0;
        isNewDay |= nowTime.Day - time.Day > 0;
        return isNewDay;
    }
    public bool CheckLoginGameDateTime()
    {
        if (loginGameDate == null)
        {
            loginGameDate = PlayerPrefs.HasKey("LoginGameDate") ? PlayerPrefs.GetString("LoginGameDate") : new DateTime(1, 1, 1).ToString();
            // Restores the daily login flag from the Login key, 0 when absent.
            ReliveData.isLoginDaily = PlayerPrefs.HasKey("Login")?PlayerPrefs.GetInt("Login"):0;
        }
        DateTime nowTime = DateTime.Now;
        DateTime time = DateTime.Parse(loginGameDate);
        bool isNewDay = false;
        isNewDay |= nowTime.Year - time.Year > 0;
        isNewDay |= nowTime.Month - time.Month > 0;
        isNewDay |= nowTime.Day - time.Day > 0;
        return isNewDay;
    }

}
