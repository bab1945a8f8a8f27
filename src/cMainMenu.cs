/*
 * Marks the menu dialog as shown with a flag and logs it.
 */
using Debug = DebugUtility.Debug;

public static class cMainMenu
{
	public static bool isMenuDialogShown = false;

	public static void ShowMenuDialog()
	{
		isMenuDialogShown = true;
		Debug.Log("Menu dialog shown");
	}
}
