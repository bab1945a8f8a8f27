/// <summary>
/// Which screen is active and which one sent the player to it
/// </summary>
public static class cUI
{
	public enum UI
	{
		mainMenu,
		shop,
		potion
	}

	public static UI activeId = UI.mainMenu;
	public static UI sender = UI.mainMenu;
}
