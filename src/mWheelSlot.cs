/// <summary>
/// One wheel slot: its reward, quantity, probability and angle range.
/// </summary>
public class mWheelSlot
{
	public int rewardType;
	public int winningId;
	public char winningColor;
	public int quantity;
	public float probability;
	public float startAngle;
	public float endAngle;
}
