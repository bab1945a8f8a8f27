// Stand-in for the sound player: a sound is logged, nothing is played.
using Debug = DebugUtility.Debug;

public static class cAudio
{
	public enum Sound
	{
		coinBuyComplete
	}

	public static void PlaySound(Sound sound)
	{
		Debug.Log("Sound " + sound);
	}
}
