/// <summary>
/// The player's saved data, kept in EncPlayerPrefs
/// </summary>
public class cMasterPrefs : Singleton<cMasterPrefs>
{
	public int Coins
	{
		// Each property reads or writes EncPlayerPrefs on every access, under a key equal to its
		// name, with 0 when unset; nothing is cached here.
		get { return EncPlayerPrefs.GetInt("Coins", 0); }
		set { EncPlayerPrefs.SetInt("Coins", value); }
	}

	public int Dollars
	{
		get { return EncPlayerPrefs.GetInt("Dollars", 0); }
		set { EncPlayerPrefs.SetInt("Dollars", value); }
	}

	public int SpinTokens
	{
		get { return EncPlayerPrefs.GetInt("SpinTokens", 0); }
		set { EncPlayerPrefs.SetInt("SpinTokens", value); }
	}

	public int InstantKarmaCount
	{
		get { return EncPlayerPrefs.GetInt("InstantKarmaCount", 0); }
		// This is the potion count: cData.AddPotions, cHud and the karma dialog button all read or
		// add to it.
		set { EncPlayerPrefs.SetInt("InstantKarmaCount", value); }
	}

	public int GoldBars
	{
		get { return EncPlayerPrefs.GetInt("GoldBars", 0); }
		set { EncPlayerPrefs.SetInt("GoldBars", value); }
	}

	//0 ocean, 1 jungle
	public int TableId
	{
		get { return EncPlayerPrefs.GetInt("TableId", 0); }
		set { EncPlayerPrefs.SetInt("TableId", value); }
	}

	public bool PaidUserEventSent
	{
		get { return EncPlayerPrefs.GetInt("PaidUserEventSent", 0) == 1; }
		// Stored as 1 or 0; any stored value other than 1 reads as false.
		set { EncPlayerPrefs.SetInt("PaidUserEventSent", value ? 1 : 0); }
	}
}
