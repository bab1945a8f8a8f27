/*
 * Keeps the HUD's coin text and potion count as plain fields and logs each update; the potion
 * count is copied from cMasterPrefs.
 */
using Debug = DebugUtility.Debug;

/// <summary>
/// The main menu's heads-up display
/// </summary>
public static class cHud
{
	public static string coinText = string.Empty;
	public static int potionCount = 0;

	public static void SetCoinText(string text)
	{
		coinText = text;
		Debug.Log("HUD coins: " + coinText);
	}

	public static void UpdatePotionCount()
	{
		potionCount = cMasterPrefs.Instance.InstantKarmaCount;
		Debug.Log("HUD potions: " + potionCount);
	}
}
