/*
 * Tracks the waiter flag, the last shown dialog and the karma dialog's button mode as static
 * fields, logging each change. The four Show methods all go through Show, so shownDialog holds
 * only the latest one, and nothing here sets it back to none.
 */
using Debug = DebugUtility.Debug;

/// <summary>
/// The waiter and the dialogs over the HUD
/// </summary>
public static class cHudDialogs
{
	public enum Dialog
	{
		none,
		network,
		enableIOSPayments,
		googleLoginError,
		error
	}

	public static bool isWaiterOn = false;
	public static Dialog shownDialog = Dialog.none;
	//Does the karma dialog's button use a potion, or buy one?
	public static bool karmaBtnUsesPotion = false;

	public static void EnableWaiter()
	{
		isWaiterOn = true;
		Debug.Log("Waiter on");
	}

	public static void DisableWaiter()
	{
		isWaiterOn = false;
		Debug.Log("Waiter off");
	}

	public static void ShowNetworkDialog() { Show(Dialog.network); }

	public static void ShowEnableIOSPaymentsDialog() { Show(Dialog.enableIOSPayments); }

	public static void ShowGoogleLoginError() { Show(Dialog.googleLoginError); }

	public static void ShowErrorDialog() { Show(Dialog.error); }

	private static void Show(Dialog dialog)
	{
		shownDialog = dialog;
		Debug.Log("Dialog: " + dialog);
	}

	public static void UpdateKarmaDlgBuyBtn()
	{
		// One or more potions sets use-potion; zero or a negative count sets buy.
		karmaBtnUsesPotion = cMasterPrefs.Instance.InstantKarmaCount > 0;
		Debug.Log("Karma dialog button: " + (karmaBtnUsesPotion ? "use potion" : "buy potion"));
	}
}
