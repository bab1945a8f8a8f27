/// <summary>
/// Wheel-wide settings, holding only the spin token spawn probability.
/// </summary>
public class mWheelSettings
{
	public float spinTokenSpawnProb;
}
