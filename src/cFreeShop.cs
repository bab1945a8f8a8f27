// Stand-in for the offer wall: opening it is logged, no offers are loaded.
using Debug = DebugUtility.Debug;

public static class cFreeShop
{
	public static void OnOpen()
	{
		Debug.Log("Offer wall opened");
	}
}
