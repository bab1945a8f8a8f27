/*
 * Drives the shop against MSShopManager, which answers each purchase as the test scripts it. The
 * checks cover product ids, prices, credited resources, shown dialogs and the shop's UI
 * references. Buy subscribes to both the failure and success listeners, sets the next answer, runs
 * the purchase and unsubscribes, returning the product id the store was asked for. The tests read
 * and set cShop's static state (sale, refs, bundleItems, isFreeShopRedirect) and the player
 * singleton directly, so the order within each test matters.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ShopTests
{
	private static cMasterPrefs player { get { return cMasterPrefs.Instance; } }

	/// <summary>
	/// Buys with the store answering as given, and gives the product id and price it was asked for.
	/// </summary>
	private static string Buy(Action buy, MSShopManager.Answer answer = MSShopManager.Answer.unpaid)
	{
		// Stays null when neither listener fires, as when the bundle purchase never reaches the
		// store.
		string pid = null;
		Action<MSShopTranResult> failed = result => pid = result.productId;
		Action<MSShopTranResult> success = result => pid = result.productId;
		MSShopManager.purchaseFailedListeners += failed;
		MSShopManager.purchaseSuccessListeners += success;
		// Set before buy(), because the listeners are expected to fire within that call and pid is
		// read right after.
		MSShopManager.AnswerNextPurchase(answer);
		buy();
		// Unsubscribing stops these lambdas from writing into an old pid on later purchases.
		MSShopManager.purchaseFailedListeners -= failed;
		MSShopManager.purchaseSuccessListeners -= success;
		return pid;
	}

	[Fact]
	public void InitializeStartsTheStoreForThePlatformAndAnswersReachTheShop()
	{
		Game.SetEventSale(true);
		cHudDialogs.shownDialog = cHudDialogs.Dialog.none;

		string output = Game.Output(() => Game.Start());
		// The default answer is unpaid, so the error dialog shows that the store's answer reaches
		// the shop.
		cShop.Buy50Coins();

		Assert.Contains("Store initialized: Google", output);
		Assert.Equal(cShop.Sale.d40, cShop.sale);
		Assert.Equal(cHudDialogs.Dialog.error, cHudDialogs.shownDialog);
	}

	[Fact]
	public void SaleModeFollowsTheEventThenTheWeekend()
	{
		Game.SetEventSale(false);
		cShop.SetSaleMode();
		// Without an event the sale is d20 on weekends and none otherwise; with the event on, d40
		// wins regardless of the day.
		Assert.Equal(cUtils.IsWeekend ? cShop.Sale.d20 : cShop.Sale.none, cShop.sale);

		Game.SetEventSale(true);
		cShop.SetSaleMode();
		Assert.Equal(cShop.Sale.d40, cShop.sale);
	}

	[Fact]
	public void OpenShowsThePlayerTheJungleTableTheBundleTheSaleAndSnapsToTheTab()
	{
		// Table 1 is expected to give the jungle header and art. It is reset right after OpenShop
		// so only this open uses it.
		player.TableId = 1;
		// Snapping to the bucks tab is checked at the end: the spring target is tabTitles[1]'s y
		// minus 0.58.
		cShop.SetCameraSnap(ShopCameraSnapTabs.bucks);
		Game.SetEventSale(true);
		pMain main = Game.Start();
		player.Coins = 120;
		player.Dollars = 11;
		player.SpinTokens = 0;
		player.InstantKarmaCount = 0;
		player.GoldBars = 31;

		main.OpenShop();
		player.TableId = 0;

		pUIShopReferences refs = cShop.refs;
		Assert.Equal("120", refs.lblCoins.text);
		Assert.Equal("11", refs.lblBucks.text);
		Assert.Equal("31", refs.lblGoldBars.text);
		Assert.True(refs.jungleHeaderFooterParent.activeSelf);
		Assert.False(refs.oceanHeaderFooterParent.activeSelf);
		Assert.Equal("j_main_title_all_four_tabs_bg", refs.tabTitles[4].GetComponentInChildren<UISprite>().spriteName);
		Assert.Equal("back_button_jungle", refs.backBtn.GetComponent<UISprite>().spriteName);
		//Potions and tokens are low
		Assert.True(refs.iBundle.activeSelf);
		Assert.Equal("3", refs.iBundleItemLbl2.text);
		Assert.Equal("potion_bottom", refs.iBundleItemImg2.spriteName);
		Assert.Equal("8", refs.iBundleItemLbl3.text);
		Assert.Equal("bottom_token_icon", refs.iBundleItemImg3.spriteName);
		// With the event sale, the 40% banner replaces the plain one and the layout shifts (-245,
		// 323). Coin cell 4 shows the discounted 29.99.
		Assert.True(refs.banner40.activeSelf);
		Assert.False(refs.banner.activeSelf);
		Assert.Equal(-245f, refs.bottomRightBound.transform.localPosition.y);
		Assert.Equal(323f, refs.dragComp.transform.localPosition.y);
		Assert.Equal("29.99", refs.coinCells[4].GetComponent<pShopTabRef>().lblPrice.text);
		Assert.Equal(refs.tabTitles[1].transform.position.y - 0.58f, refs.dragComp.GetComponent<SpringPosition>().target.y);
	}

	[Fact]
	public void BuyAsksForTheProductAndPriceOfTheSaleModeAndShowsTheWaiter()
	{
		Game.OpenShop(0, 0, 0, 0, 0);
		cHudDialogs.isWaiterOn = false;

		cShop.sale = cShop.Sale.none;
		// Trace for 200 tokens: none asks for productIds[16] at 49.99, d20 for [19] at 39.99, and
		// d40 for [44] at 29.99.
		Assert.Equal(cShop.productIds[16], Buy(cShop.Buy200Tokens));
		Assert.Equal(49.99f, cShop.currentItemPrice);
		Assert.True(cHudDialogs.isWaiterOn);
		cShop.sale = cShop.Sale.d20;
		Assert.Equal(cShop.productIds[19], Buy(cShop.Buy200Tokens));
		Assert.Equal(39.99f, cShop.currentItemPrice);
		cShop.sale = cShop.Sale.d40;
		Assert.Equal(cShop.productIds[44], Buy(cShop.Buy200Tokens));
		Assert.Equal(29.99f, cShop.currentItemPrice);
	}

	[Fact]
	public void BuyIBundleWithoutItemsHidesTheBundleInstead()
	{
		Game.OpenShop(0, 0, 0, 0, 0);
		Assert.True(cShop.refs.iBundle.activeSelf);

		// With no bundle items, no product is requested (pid stays null) and the bundle is hidden
		// instead.
		cShop.bundleItems = null;

		Assert.Null(Buy(cShop.BuyIBundle));
		Assert.False(cShop.refs.iBundle.activeSelf);
	}

	[Fact]
	public void StoreAnswersShowTheirDialogs()
	{
		Game.OpenShop(0, 0, 0, 0, 0);

		// Answer to dialog: loginError gives googleLoginError, unpaid gives error, canceled only
		// drops the waiter, and networkUnavailable and purchasesDisabled both give network.
		Buy(cShop.Buy300Coins, MSShopManager.Answer.loginError);
		Assert.Equal(cHudDialogs.Dialog.googleLoginError, cHudDialogs.shownDialog);
		Buy(cShop.Buy300Coins);
		Assert.Equal(cHudDialogs.Dialog.error, cHudDialogs.shownDialog);
		Buy(cShop.Buy300Coins, MSShopManager.Answer.canceled);
		Assert.False(cHudDialogs.isWaiterOn);
		Buy(cShop.Buy300Coins, MSShopManager.Answer.networkUnavailable);
		Assert.Equal(cHudDialogs.Dialog.network, cHudDialogs.shownDialog);
		Buy(cShop.Buy300Coins, MSShopManager.Answer.purchasesDisabled);
		Assert.Equal(cHudDialogs.Dialog.network, cHudDialogs.shownDialog);

		// On iOS, purchasesDisabled gives enableIOSPayments instead. The platform is restored in
		// finally so later tests stay on Google.
		gSimulation.platform = gSimulation.Platform.iOS;
		try
		{
			Buy(cShop.Buy300Coins, MSShopManager.Answer.purchasesDisabled);
		}
		finally
		{
			gSimulation.platform = gSimulation.Platform.Google;
		}
		Assert.Equal(cHudDialogs.Dialog.enableIOSPayments, cHudDialogs.shownDialog);
	}

	[Fact]
	public void PurchaseCompleteCreditsEachKindSavesAndSendsUserPaidOnce()
	{
		Game.OpenShop(0, 0, 0, 0, 0);
		// Cleared so the first paid purchase sends UserPaid. Output captures only the first two
		// buys, so a single match shows the second paid buy does not send it again.
		player.PaidUserEventSent = false;

		string output = Game.Output(() =>
		{
			Buy(cShop.Buy1500Coins, MSShopManager.Answer.success);
			Buy(cShop.Buy150Bucks, MSShopManager.Answer.success);
		});
		Buy(cShop.Buy33Tokens, MSShopManager.Answer.success);
		Buy(cShop.Buy6Potions, MSShopManager.Answer.success);
		Buy(cShop.Buy1000GoldeBars, MSShopManager.Answer.success);

		Assert.Equal(1500, player.Coins);
		Assert.Equal(150, player.Dollars);
		Assert.Equal(33, player.SpinTokens);
		Assert.Equal(6, player.InstantKarmaCount);
		Assert.Equal(1000, player.GoldBars);
		Assert.Single(Regex.Matches(output, "Analytics UserPaid"));
		Assert.True(player.PaidUserEventSent);
		Assert.False(cHudDialogs.isWaiterOn);
		// Each completed purchase is expected to be saved to prefs.txt in the persistent data
		// path.
		Assert.Contains("GoldBars=1000", File.ReadAllText(Path.Combine(Application.persistentDataPath, "prefs.txt")));
		Assert.Equal("1500", cShop.refs.lblCoins.text);
		//Nothing is low any more, so no bundle is offered
		Assert.False(cShop.refs.iBundle.activeSelf);
	}

	[Fact]
	public void PurchaseCompleteOfKeyAndBundles()
	{
		Game.OpenShop(0, 0, 0, 0, 0);
		cQuestCard.cardsTableId = 1;
		// Bronze key on table 1 should reveal exactly one more cell and leave isCellPurchased
		// false.
		int revealed = cQuestCard.revealedCells[1];

		Buy(cShop.BuyBronzeKey, MSShopManager.Answer.success);
		Assert.Equal(revealed + 1, cQuestCard.revealedCells[1]);
		Assert.False(cQuestCard.isCellPurchased);

		//The offer is 3 potions and 15 bucks
		Assert.Equal(cShop.productIds[33], Buy(cShop.BuyIBundle, MSShopManager.Answer.success));
		// The IBundle grants 150 coins, 3 potions and 15 bucks. The EBundle then adds 300 coins,
		// 30 bucks, 6 potions and 15 tokens: coins 150→450, bucks 15→45, potions 3→9, tokens 0→15.
		Assert.Equal(150, player.Coins);
		Assert.Equal(3, player.InstantKarmaCount);
		Assert.Equal(15, player.Dollars);

		Buy(cShop.BuyEBundle, MSShopManager.Answer.success);
		Assert.Equal(450, player.Coins);
		Assert.Equal(45, player.Dollars);
		Assert.Equal(9, player.InstantKarmaCount);
		Assert.Equal(15, player.SpinTokens);
		Assert.Equal("450", cShop.refs.lblCoins.text);
	}

	[Fact]
	public void PurchaseCompleteWithoutResultSendsBadData()
	{
		Game.OpenShop(0, 0, 0, 0, 0);

		// A null result is logged as bad data and credits nothing.
		string output = Game.Output(() => cShop.PurchaseComplete(null));

		Assert.Contains("SendBadData InAppNullExceptionError", output);
		Assert.Equal(0, player.Coins);
	}

	[Fact]
	public void FreeShopShowsAndHidesAndOpeningRedirectsToIt()
	{
		pMain main = Game.OpenShop(0, 0, 0, 0, 0);
		pUIShopReferences refs = cShop.refs;

		string output = Game.Output(cShop.ShowFreeShopUI);
		Assert.Contains("Offer wall opened", output);
		Assert.True(refs.offerWallUI.activeSelf);
		Assert.False(refs.scrollUI.activeSelf);
		Assert.False(refs.dragComp.enabled);
		Assert.Equal("FREE SHOP", refs.title.text);

		cShop.HideFreeShopUI();
		Assert.False(refs.offerWallUI.activeSelf);
		Assert.True(refs.scrollUI.activeSelf);
		Assert.True(refs.iBundle.activeSelf);
		Assert.Equal("COIN SHOP", refs.title.text);

		main.CloseShop();
		// With the redirect flag set, opening the shop goes straight to the free shop.
		cShop.isFreeShopRedirect = true;
		main.OpenShop();
		Assert.True(cShop.isFreeShopOpen);
		Assert.Equal("FREE SHOP", refs.title.text);

		//The game's first open is a redirect during the sale: back in the coin shop, the sale shows
		main.CloseShop();
		// Reflection clears the private static isSaleEnabled so that Game.Start runs as the game's
		// first start. Hiding the free shop afterwards must still show the sale layout (323) and
		// price (29.99).
		typeof(cShop).GetField("isSaleEnabled", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		main = Game.Start();
		cShop.isFreeShopRedirect = true;
		main.OpenShop();
		cShop.HideFreeShopUI();
		Assert.Equal(323f, cShop.refs.dragComp.transform.localPosition.y);
		Assert.Equal("29.99", cShop.refs.coinCells[4].GetComponent<pShopTabRef>().lblPrice.text);
	}

	[Fact]
	public void AddResourcesUpdatesTheShopAndTheMainMenuHud()
	{
		pMain main = Game.OpenShop(0, 0, 0, 0, 0);

		cShop.AddGoldBars(5);
		cShop.AddTokens(4);
		Assert.Equal("5", cShop.refs.lblGoldBars.text);
		Assert.Equal("4", cShop.refs.lblTokens.text);

		main.CloseShop();
		// With the shop closed, the same calls update the main menu HUD instead, including
		// switching the karma button to use a potion.
		cShop.AddCoins(10);
		cShop.AddPotions(2);
		Assert.Equal(10, player.Coins);
		Assert.Equal("10", cHud.coinText);
		Assert.Equal(2, cHud.potionCount);
		Assert.True(cHudDialogs.karmaBtnUsesPotion);
	}

	[Fact]
	public void CloseDropsTheReferencesAndTheRedirect()
	{
		pMain main = Game.OpenShop(0, 0, 0, 0, 0);
		cShop.isFreeShopRedirect = true;

		main.CloseShop();

		// Closing drops the references and the redirect flag and returns to the main menu.
		Assert.Null(cShop.refs);
		Assert.False(cShop.isFreeShopRedirect);
		Assert.Equal(cUI.UI.mainMenu, cUI.activeId);
	}

	[Fact]
	public void BundleTypeTakesTwoItemsFromTheFirstRowThenTheSecondNeverTheSameTwice()
	{
		Game.Start();

		// With everything at 0, the first row yields potion then bucks, and the bucks item is
		// worth 15.
		player.InstantKarmaCount = 0; player.Dollars = 0; player.SpinTokens = 0; player.GoldBars = 0;
		mBundleItems[] items = cShop.GetBundleType();
		Assert.Equal(mBundleItems.ItemType.potion, items[0].itemType);
		Assert.Equal(mBundleItems.ItemType.bucks, items[1].itemType);
		Assert.Equal(15, items[1].value);

		//Only potions are low in the first row; they are low in the second too
		player.InstantKarmaCount = 0; player.Dollars = 11; player.SpinTokens = 6; player.GoldBars = 31;
		items = cShop.GetBundleType();
		Assert.Equal(mBundleItems.ItemType.potion, items[0].itemType);
		Assert.Equal(mBundleItems.ItemType.bucks, items[1].itemType);

		// Potions 6, bucks 101, tokens 6 and gold 201 are low in neither row, so no bundle is
		// offered.
		player.InstantKarmaCount = 6; player.Dollars = 101; player.SpinTokens = 6; player.GoldBars = 201;
		Assert.Null(cShop.GetBundleType());
	}
}
