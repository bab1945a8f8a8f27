/// <summary>
/// One entry of gEconomy.levels as plain fields, all zero until set.
/// </summary>
public class mLevel
{
	public int exp;
	public float specialSpawnProbability;
	public int coinRegenOffline;
	public int coinRegenLimit;
	public int PrizeDropRate;
}
