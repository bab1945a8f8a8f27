// Stand-in for the analytics service: each call is logged with its values, nothing is sent.
using Debug = DebugUtility.Debug;

public static class cAnalyticsInterface
{
	public static void BankOpen() { Debug.Log("Analytics BankOpen"); }

	public static void BankIAPTry(string pid) { Debug.Log("Analytics BankIAPTry " + pid); }

	public static void BankIAPFailed(string pid) { Debug.Log("Analytics BankIAPFailed " + pid); }

	public static void BankIAPCancel(string pid) { Debug.Log("Analytics BankIAPCancel " + pid); }

	public static void UserPaid() { Debug.Log("Analytics UserPaid"); }

	public static void BankIAPSuccess(string pid, float price, int amount) { Debug.Log("Analytics BankIAPSuccess " + pid + " " + price + " " + amount); }
}
