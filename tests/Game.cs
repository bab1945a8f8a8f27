using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example host does, from an empty economy and a store with no listeners.
/// </summary>
static class Game
{
	public static pMain Start()
	{
		ClearEconomy();
		MSShopManager.networkUnavailableListeners -= cShop.NetworkUnavailable;
		MSShopManager.purchasesDisabledListeners -= cShop.PurchasesDisabled;
		MSShopManager.purchaseSuccessListeners -= cShop.PurchaseComplete;
		MSShopManager.purchaseFailedListeners -= cShop.PurchaseFailed;
		MSShopManager.purchaseCanceledListeners -= cShop.PurchaseCanceled;
		return Program.Start();
	}

	/// <summary>
	/// Starts the game and opens the shop for a player holding these resources, during a sale event.
	/// </summary>
	public static pMain OpenShop(int coins, int bucks, int tokens, int potions, int goldBars)
	{
		cMasterPrefs.Instance.Coins = coins;
		cMasterPrefs.Instance.Dollars = bucks;
		cMasterPrefs.Instance.SpinTokens = tokens;
		cMasterPrefs.Instance.InstantKarmaCount = potions;
		cMasterPrefs.Instance.GoldBars = goldBars;
		cMasterPrefs.Instance.TableId = 0;
		SetEventSale(true);
		pMain main = Start();
		main.OpenShop();
		return main;
	}

	public static void SetEventSale(bool on)
	{
		cEventsManager.saleStart = DateTime.Now.AddHours(on ? -1 : -3);
		cEventsManager.saleEnd = DateTime.Now.AddHours(on ? 1 : -2);
	}

	public static void ClearEconomy()
	{
		foreach(FieldInfo field in typeof(gEconomy).GetFields())
		{
			(field.GetValue(null) as IDictionary)?.Clear();
		}
	}

	/// <summary>
	/// What the action writes to standard output and standard error.
	/// </summary>
	public static string Output(Action action)
	{
		TextWriter stdout = Console.Out, stderr = Console.Error;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Console.SetError(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(stdout);
			Console.SetError(stderr);
		}
		return output.ToString();
	}
}
