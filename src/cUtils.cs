using System;

public static class cUtils
{
	public static bool IsWeekend
	{
		get { return DateTime.Now.DayOfWeek == DayOfWeek.Saturday || DateTime.Now.DayOfWeek == DayOfWeek.Sunday; }
	}
}
