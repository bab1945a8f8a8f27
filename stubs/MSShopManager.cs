// Stand-in for the store plug-in. It is a billing stand-in and takes no payment: StartPurchase
// answers unpaid, by calling the failed listeners with the product id and an error code other than 3.
// Only a test's own call to AnswerNextPurchase makes it answer otherwise, for one purchase.
using System;
using DebugUtility;

public class MSShopTranResult
{
	public string productId;
	public int errorCode;
}

public static class MSShopManager
{
	public enum Answer
	{
		unpaid,
		success,
		canceled,
		networkUnavailable,
		purchasesDisabled,
		loginError
	}

	private const int UNPAID_ERROR_CODE = 1;
	private const int LOGIN_ERROR_CODE = 3;

	private static Answer nextAnswer = Answer.unpaid;

	public static event Action networkUnavailableListeners;
	public static event Action purchasesDisabledListeners;
	public static event Action purchaseCanceledListeners;
	public static event Action<MSShopTranResult> purchaseSuccessListeners;
	public static event Action<MSShopTranResult> purchaseFailedListeners;

	public static void InitializeIOS(string[] productIds) { Debug.Log("Store initialized: iOS, " + productIds.Length + " products"); }
	public static void InitializeGoogle(string key) { Debug.Log("Store initialized: Google"); }
	public static void InitializeAmazon(string[] productIds) { Debug.Log("Store initialized: Amazon, " + productIds.Length + " products"); }
	public static void InitializeWP8() { Debug.Log("Store initialized: WP8"); }

	/// <summary>
	/// For tests only: the next purchase gets this answer; every later one answers unpaid again.
	/// </summary>
	public static void AnswerNextPurchase(Answer answer)
	{
		nextAnswer = answer;
	}

	public static void StartPurchase(string pid)
	{
		Answer answer = nextAnswer;
		nextAnswer = Answer.unpaid;

		switch(answer)
		{
		case Answer.success:
			purchaseSuccessListeners?.Invoke(new MSShopTranResult() { productId = pid });
			break;
		case Answer.canceled:
			purchaseCanceledListeners?.Invoke();
			break;
		case Answer.networkUnavailable:
			networkUnavailableListeners?.Invoke();
			break;
		case Answer.purchasesDisabled:
			purchasesDisabledListeners?.Invoke();
			break;
		default:
			purchaseFailedListeners?.Invoke(new MSShopTranResult() { productId = pid, errorCode = answer == Answer.loginError ? LOGIN_ERROR_CODE : UNPAID_ERROR_CODE });
			break;
		}
	}
}
