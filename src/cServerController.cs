// Stand-in for the game server's client: a report is logged, nothing is sent.
using Debug = DebugUtility.Debug;

public class cServerController
{
	public void SendBadData(gConstants.ErrorCodes code, string info)
	{
		Debug.Log("Server SendBadData " + code + ": " + info);
	}
}
