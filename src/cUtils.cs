/*
 * Tells whether the local clock's day is Saturday or Sunday.
 */
using System;

public static class cUtils
{
	public static bool IsWeekend
	{
		get
		{
			DayOfWeek today = DateTime.Now.DayOfWeek;
			return today == DayOfWeek.Saturday || today == DayOfWeek.Sunday;
		}
	}
}
