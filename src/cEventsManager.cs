using System;

/// <summary>
/// Sale events
/// </summary>
public static class cEventsManager
{
	//Start and end of the current sale event; none by default
	public static DateTime saleStart = DateTime.MinValue;
	public static DateTime saleEnd = DateTime.MinValue;

	/// <summary>
	/// Is now inside the current sale event?
	/// </summary>
	public static bool IsEventSaleValid()
	{
		DateTime now = DateTime.Now;
		return now >= saleStart && now < saleEnd;
	}
}
