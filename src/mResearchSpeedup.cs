/// <summary>
/// One entry of gEconomy.researchSpeedups, as plain int fields.
/// </summary>
public class mResearchSpeedup
{
	public int researchTime;
	public int dollars;
	public int instantCost;
}
