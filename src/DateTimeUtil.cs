/*
 * Answers calendar queries (day of year, time fields, a compact timestamp and several fixed-date
 * checks) from one cached DateTime. Each query rereads the local clock unless its hold flag is
 * true and a value is already cached. TestDate and SetNow also fill the cache, so a TestDate value
 * survives only through calls that pass true.
 */
using System;

public static class DateTimeUtil
{
	private static DateTime itsDateTime;
	private static bool itsDataFlag;
	public static void TestDate(int theYear, int theMonth, int theDay)
	{
		itsDateTime = new DateTime(theYear, theMonth, theDay);
		itsDataFlag = true;
	}
	public static void SetNow()
	{
		itsDateTime = DateTime.Now;
		itsDataFlag = true;
	}
	
	public static int GetDayOfYear(bool theHoldFlag=false)
	{
		SetDateTime(theHoldFlag);
		return itsDateTime.DayOfYear;
	}
	public static int GetMonth(bool theHoldFlag=false)
	{
		SetDateTime(theHoldFlag);
		return itsDateTime.Month;
	}
	public static int GetDay(bool theHoldFlag=false)
	{
		SetDateTime(theHoldFlag);
		return itsDateTime.Day;
	}
	public static int GetHour(bool theHoldFlag=false)
	{
		SetDateTime(theHoldFlag);
		return itsDateTime.Hour;
	}
	public static int GetMinute(bool theHoldFlag=false)
	{
		SetDateTime(theHoldFlag);
		return itsDateTime.Minute;
	}
	public static string GetTimeStamp(bool theHoldFlag=false)
	{
		SetDateTime(theHoldFlag);
		// The timestamp is twelve digits: a two-digit year, then month, day, 24-hour hour, minute
		// and second, each zero-padded.
		return itsDateTime.ToString("yyMMddHHmmss");
	}
	
	public static bool CheckNewYear(bool theHoldFlag=false)
	{
		SetDateTime(theHoldFlag);
		// This is true only for DayOfYear values 1, 2 and 3.
		return (itsDateTime.DayOfYear <= 3);
	}
	public static bool CheckAprilFool(bool theHoldFlag=false)
	{
		SetDateTime(theHoldFlag);
		return (itsDateTime.Day==1 && itsDateTime.Month==4 );
	}
	public static bool CheckSevenstars(bool theHoldFlag=false)
	{
		SetDateTime(theHoldFlag);
		return (itsDateTime.Day==7 && itsDateTime.Month==7 );
	}
	public static bool CheckHalloween(bool theHoldFlag=false)
	{
		SetDateTime(theHoldFlag);
		return (itsDateTime.Day==31 && itsDateTime.Month==10 );
	}
	public static bool CheckXmas(bool theHoldFlag=false)
	{
		SetDateTime(theHoldFlag);
		return ((itsDateTime.Day==24 || itsDateTime.Day==25) && itsDateTime.Month==12);
	}
	public static bool CheckLuckyDay(bool theHoldFlag=false)
	{
		SetDateTime(theHoldFlag);
		// This is true when the day equals the month and the month is odd: month 1 day 1, month 3
		// day 3, and so on up to month 11 day 11.
		return (itsDateTime.Day==itsDateTime.Month && itsDateTime.Month%2==1);
	}
	
	private static void SetDateTime(bool theHoldFlag=false)
	{
		// With the default false the clock is always reread. Passing true reuses the cached moment
		// once one exists, so several queries see the same time.
		if(!theHoldFlag || !itsDataFlag) {
			itsDateTime = System.DateTime.Now;
			itsDataFlag = true;
		}
	}
}
