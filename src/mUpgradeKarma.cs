/// <summary>
/// One karma upgrade row, with three values where chip and special rows have two.
/// </summary>
public class mUpgradeKarma
{
	public int prize1, prize2, prize3;
	public char prize1Color, prize2Color, prize3Color;
	public float value1, value2, value3;
	public int prize1Count, prize2Count, prize3Count;
}
