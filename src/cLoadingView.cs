/*
 * Hides the loading view by clearing a flag and logging it.
 */
using Debug = DebugUtility.Debug;

public static class cLoadingView
{
	public static bool isShown = false;

	public static void Hide()
	{
		isShown = false;
		Debug.Log("Loading view hidden");
	}
}
