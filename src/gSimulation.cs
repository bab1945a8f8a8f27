/// <summary>
/// Game-wide state shared between screens
/// </summary>
public static class gSimulation
{
	public enum Platform
	{
		iOS,
		Google,
		Amazon,
		WP8
	}

	public static Platform platform = Platform.Google;
	//The store's licence key; none is shipped
	public static string googleKey = string.Empty;
	//I-bundle items as they were offered when the purchase started
	public static mBundleItems[] bundleItemsInBuyQueue = null;
	public static bool isMenuOpened = false;
}
