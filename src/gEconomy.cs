/*
 * Holds the economy as public static fields: two settings objects and ten dictionaries, all
 * created empty when the class is first used. Nothing here fills them. Their keys are ints,
 * "level_step" strings or object names, depending on the table.
 */
using System.Collections.Generic;

/// <summary>
/// The game economy, as loaded by cSettingsLoader
/// </summary>
public static class gEconomy
{
	/// <summary>
	/// The settings objects are not dictionaries, so the tests' ClearEconomy, which clears each
	/// public field that is an IDictionary, leaves them as they are.
	/// </summary>
	public static mGeneralSettings generalSettings = new mGeneralSettings();
	public static mWheelSettings wheelSettings = new mWheelSettings();

	//Upgrades, keyed "level_step"
	public static Dictionary<string,mUpgradeChip> upgradesChip = new Dictionary<string,mUpgradeChip>();
	public static Dictionary<string,mUpgradeKarma> upgradesKarma = new Dictionary<string,mUpgradeKarma>();
	public static Dictionary<string,mUpgradeSpecial> upgradesSpecial = new Dictionary<string,mUpgradeSpecial>();

	public static Dictionary<int,mResearchSpeedup> researchSpeedups = new Dictionary<int,mResearchSpeedup>();
	public static Dictionary<int,mWheelSlot> standardWheelSlots = new Dictionary<int,mWheelSlot>();
	/// <summary>
	/// The mega wheel keeps its own slot table, separate from the standard one but with the same
	/// key and value types.
	/// </summary>
	public static Dictionary<int,mWheelSlot> megaWheelSlots = new Dictionary<int,mWheelSlot>();
	public static Dictionary<int,mLevel> levels = new Dictionary<int,mLevel>();
	public static Dictionary<int,mQuestCard> questCardsList = new Dictionary<int,mQuestCard>();

	//Prize values, keyed by object name
	public static Dictionary<string,mPrizeValues> prizeValuesOcean = new Dictionary<string,mPrizeValues>();
	/// <summary>
	/// The jungle table is separate from the ocean one and uses the same key scheme.
	/// </summary>
	public static Dictionary<string,mPrizeValues> prizeValuesJungle = new Dictionary<string,mPrizeValues>();
}
