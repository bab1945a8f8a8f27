using System;
using UnityEngine;

public static class cShop
{
	//Sales
	public enum Sale
	{
		none,
		d20,
		d40
	}
	
	/// <summary>
	/// These factors are handed to pShopTabRef.UpdateCell. The Buy methods use their own fixed
	/// prices, for example 4000 coins at 49.99, 39.99 on d20 and 29.99 on d40.
	/// </summary>
	private const float WEEKEND_SALE_FACTOR = 0.2f;
	private const float EVENT_SALE_FACTOR = 0.4f;
	
	//pid is defined at parent level so we can report it in the failed/canceled handlers
	private static string currentPid = string.Empty;
	/// <summary>
	/// Set by Purchase and reported by PurchaseComplete. It holds the price from the latest
	/// Purchase call in this session, not a value from the result, and stays 0 if Purchase was
	/// never called.
	/// </summary>
	public static float currentItemPrice = 0.0f;
	//Shop references
	public static pUIShopReferences refs = null;
	//Sales
	public static Sale sale = Sale.none;
	//UI - setting FreeShop references to shop, so we don't have to load them
	//every time we open FreeShop.
	public static bool isFreeShopRedirect = false;
	public static bool isFreeShopOpen = false;

	//These are the amounts to check for if the user qualifies to see Bundle
	public static int[,] itemsCheckValueLst = new int[,]  { {0, 10, 0, 30}, {5, 100, 5, 200} };
	/// <summary>
	/// Reward per item, in the same column order as itemsCheckValueLst and the arrays built in
	/// GetBundleType: potion, bucks, spin token, gold bars. Reordering any one of these pairs a
	/// threshold or a reward with the wrong item.
	/// </summary>
	public static int[] itemsValueLst = new int[] { 3, 15, 8, 30 };

	/* Bundle stuff - isBundleEnabled is marked false when user doesnt qualify, or is changed mid way, 
	 * aka - gets a purchase - his resources change, and just to make sure we are not
	 * making another calculations we use the flag to reset the UI
	 */
	private static bool isBundleEnabled = false;
	/// <summary>
	/// Set only by SetBanner and read by AdjustScrollAndPrices.
	/// </summary>
	private static bool isSaleEnabled = false;
	public static mBundleItems[] bundleItems = null;

	//Camera snapping
	private static ShopCameraSnapTabs shopCameraSnap = ShopCameraSnapTabs.none;

	/// <summary>
	/// Written by GetItemNamesFromUI and read straight afterwards by PurchaseCompletIBundle.
	/// </summary>
	private static int quantityFromUI = 0;

	#region IAP products

	/// <summary>
	/// The d0, d20 and d40 parts of each id match Sale.none, Sale.d20 and Sale.d40 in the Buy
	/// methods. Every id handled in PurchaseComplete is listed here.
	/// </summary>
	public static string[] productIds = new string[] {
		//Google play
		//coin
		"com.alvezo.coinparty.google.coins_d0_v50_v3",
		"com.alvezo.coinparty.google.coins_d0_v300_v3",
		"com.alvezo.coinparty.google.coins_d0_v650_v3",
		"com.alvezo.coinparty.google.coins_d0_v1500_v3",
		"com.alvezo.coinparty.google.coins_d0_v4000_v3",

		"com.alvezo.coinparty.google.coins_d20_v50_v3",
		"com.alvezo.coinparty.google.coins_d20_v300_v3",
		"com.alvezo.coinparty.google.coins_d20_v650_v3",
		"com.alvezo.coinparty.google.coins_d20_v1500_v3",
		"com.alvezo.coinparty.google.coins_d20_v4000_v3",

		//partyBucks
		"com.alvezo.coinparty.google.partybucks_d0_v800_v3",
		"com.alvezo.coinparty.google.partybucks_d0_v30_v3",
		"com.alvezo.coinparty.google.partybucks_d0_v150_v3",

		"com.alvezo.coinparty.google.partybucks_d20_v800_v3",
		"com.alvezo.coinparty.google.partybucks_d20_v30_v3",
		"com.alvezo.coinparty.google.partybucks_d20_v150_v3",

		//Spin Tokens
		"com.alvezo.coinparty.google.spintokens_d0_v200_v3",
		"com.alvezo.coinparty.google.spintokens_d0_v15_v3",
		"com.alvezo.coinparty.google.spintokens_d0_v33_v3",

		"com.alvezo.coinparty.google.spintokens_d20_v200_v3",
		"com.alvezo.coinparty.google.spintokens_d20_v15_v3",
		"com.alvezo.coinparty.google.spintokens_d20_v33_v3",
		
		//Bronze key for quest
		"com.alvezo.coinparty.google.bronzekey_d0_v1_v3",

		//Potions
		"com.alvezo.coinparty.google.potions_d0_v1_v3",
		"com.alvezo.coinparty.google.potions_d0_v6_v3",
		"com.alvezo.coinparty.google.potions_d20_v6_v3",
		"com.alvezo.coinparty.google.potions_d0_v20_v3",
		"com.alvezo.coinparty.google.potions_d20_v20_v3",
		
		//GBars
		"com.alvezo.coinparty.google.gbars_d0_v200_v3",
		"com.alvezo.coinparty.google.gbars_d0_v1000_v3",
		"com.alvezo.coinparty.google.gbars_d20_v1000_v3",
		"com.alvezo.coinparty.google.gbars_d0_v6000_v3",
		"com.alvezo.coinparty.google.gbars_d20_v6000_v3",
		
		//Bundles
		"com.alvezo.coinparty.google.ibundle_v3",//$4.99
		"com.alvezo.coinparty.google.ebundle_v3",//$9.99

		//Google play EVENTS
		//Coins
		"com.alvezo.coinparty.google.coins_d40_v300_v3",
		"com.alvezo.coinparty.google.coins_d40_v650_v3",
		"com.alvezo.coinparty.google.coins_d40_v1500_v3",
		"com.alvezo.coinparty.google.coins_d40_v4000_v3",

		//chips
		"com.alvezo.coinparty.google.partybucks_d40_v30_v3",
		"com.alvezo.coinparty.google.partybucks_d40_v150_v3",
		"com.alvezo.coinparty.google.partybucks_d40_v800_v3",

		//Spin tokens
		"com.alvezo.coinparty.google.spintokens_d40_v15_v3",
		"com.alvezo.coinparty.google.spintokens_d40_v33_v3",
		"com.alvezo.coinparty.google.spintokens_d40_v200_v3",

		//Potions
		"com.alvezo.coinparty.google.potions_d40_v6_v3",
		"com.alvezo.coinparty.google.potions_d40_v20_v3",

		//Gbars
		"com.alvezo.coinparty.google.gbars_d40_v6000_v3",
		"com.alvezo.coinparty.google.gbars_d40_v1000_v3",
		"com.alvezo.coinparty.google.gbars_d40_v200_v3"
	};
	#endregion

	/// <summary>
	/// Initializes the in-app purchase.
	/// </summary>
	public static void Initialize()
	{
		//Init Shop Manager depending on platform
		if (gSimulation.platform == gSimulation.Platform.iOS)
		{
			MSShopManager.InitializeIOS(productIds);
		}
		else if (gSimulation.platform == gSimulation.Platform.Google)
		{
			// Google is initialized with its key instead of productIds; iOS and Amazon receive the
			// id list.
			MSShopManager.InitializeGoogle(gSimulation.googleKey);
		}
		else if (gSimulation.platform == gSimulation.Platform.Amazon)
		{
			MSShopManager.InitializeAmazon(productIds);
		}
		else if (gSimulation.platform == gSimulation.Platform.WP8)
		{
			MSShopManager.InitializeWP8();
		}

		//Add event handlers
		MSShopManager.networkUnavailableListeners += NetworkUnavailable;
		// Handlers are added with +=, so Initialize must run only once. A second call would run
		// each handler twice per event.
		MSShopManager.purchasesDisabledListeners += PurchasesDisabled;
		MSShopManager.purchaseSuccessListeners += PurchaseComplete;
		MSShopManager.purchaseFailedListeners += PurchaseFailed;
		MSShopManager.purchaseCanceledListeners += PurchaseCanceled;
		
		//Init shop data
		isFreeShopRedirect = false;

		SetSaleMode();
	}

	/// <summary>
	/// Sets the sale mode.
	/// </summary>
	public static void SetSaleMode()
	{
		//Do we have normal event or multiple event to calculate for?
		if(cEventsManager.IsEventSaleValid())
		{
			// An event sale takes precedence over the weekend sale. SetBanner tests in the same
			// order, and the two must stay in agreement.
			sale = Sale.d40;
		}
		else if (cUtils.IsWeekend)
		{
			sale = Sale.d20;
		}
		else
		{
			sale = Sale.none;
		}
	}
	
	/// <summary>
	/// Launch shop UI
	/// </summary>
	public static void OnOpen(GameObject activeKit)
	{
		//Get shop references
		refs = activeKit.transform.FindChild("UIShopReferences").GetComponent<pUIShopReferences>();
		// refs must be assigned first. Both texture updates, and most of what follows, dereference
		// it.
		UpdateHeaderFooterTextures();
		UpdateTabTitlesTextures();

		//Get current sales multiplier
		SetSaleMode();
		//Update labels
		RefreshLabels();
		//Unload unused assets
		Resources.UnloadUnusedAssets();
		cLoadingView.Hide();
		//Setting analytics manager
		cAnalyticsInterface.BankOpen();

		//UI - We only want to show the ShopUI if SaleEvent is overridden by FreeShop
		//If this goes OFF - we open FreeShop set to active and the Sales are changed properly.
		if(isFreeShopRedirect)
		{
			ShowFreeShopUI();
			isFreeShopOpen = true;
		}
		else
		{
			// The free-shop branch skips SetBundleData and SetBanner. isBundleEnabled and
			// isSaleEnabled therefore keep their last values when AdjustScrollAndPrices runs
			// below.
			SetBundleData();
			SetBanner();
			isFreeShopOpen = false;
		}

		AdjustScrollAndPrices();

		//There are special cases when user require to snap directly into a tab
		//NoKo example with Get more coins and Get chips
		if(shopCameraSnap != ShopCameraSnapTabs.none){
			SnapCameraToTab();
		}
	}
	
	/// <summary>
	/// Sets the camera snap.
	/// </summary>
	/// <param name="snap_">Snap.</param>
	public static void SetCameraSnap(ShopCameraSnapTabs snap_){shopCameraSnap = snap_;}

	/// <summary>
	/// Snaps the camera to tab.
	/// </summary>
	public static void SnapCameraToTab()
	{
		if(cUI.activeId != cUI.UI.shop || refs == null
		   || refs.tabTitles == null || refs.dragComp == null){return;}

		// The enum value is used as an index into tabTitles, so ShopCameraSnapTabs must list the
		// tabs in the same order. Values outside the array are ignored.
		int snapID = (int)shopCameraSnap;

		if(snapID < 0 || snapID >= refs.tabTitles.Length){return;}

		Vector3 mp = refs.dragComp.gameObject.transform.position;

		// The offset differs slightly when sale is anything but none.
		float space = sale == Sale.none ? -0.6f : -0.58f;

		float objYPos = refs.tabTitles[snapID].transform.position.y + space;
		Vector3 tabPos = new Vector3(mp.x, objYPos, mp.z);
		
		SpringPosition sp = SpringPosition.Begin(refs.dragComp.gameObject, tabPos, 2.0f);
		sp.ignoreTimeScale = true;
		sp.worldSpace = true;

		// Cleared only after a snap. A request made while the shop is not active stays pending for
		// the next OnOpen.
		shopCameraSnap = ShopCameraSnapTabs.none;
	}

	/// <summary>
	/// Updates the header footer textures.
	/// </summary>
	private static void UpdateHeaderFooterTextures()
	{
		switch (cMasterPrefs.Instance.TableId)
		{
		case 0:
			{
				break;
			}
		case 1:
			{
				// Only table 1 swaps the header and footer; table 0 and any other id keep the
				// prefab's settings.
				refs.jungleHeaderFooterParent.SetActive(true);
				refs.oceanHeaderFooterParent.SetActive(false);
				
				break;
			}
		}
	}
	
	/// <summary>
	/// Updates the tabs title textures.
	/// </summary>
	private static void UpdateTabTitlesTextures()
	{
		string tabBg = string.Empty;
		string backBtnSpriteName = string.Empty;

		switch (cMasterPrefs.Instance.TableId)
		{
		case 0:
			{
				// Table 0 keeps the prefab's tab sprites, label colour and back button.
				return;
			}
		case 1:
			{
				tabBg = "j_main_title_all_four_tabs_bg";
				backBtnSpriteName = "back_button_jungle";
				
				break;
			}
		}

		for(int i = 0; i < refs.tabTitles.Length; ++i)
		{
			refs.tabTitles[i].GetComponentInChildren<UISprite>().spriteName = tabBg;
			refs.tabTitles[i].GetComponentInChildren<UILabel>().color =
				new Color32(56, 30, 2, 255);
		}
		
		refs.backBtn.GetComponentsInChildren<UISprite>()[0].spriteName = backBtnSpriteName;
	}
	
	/// <summary>
	/// Sets the bundle data.
	/// </summary>
	public static void SetBundleData()
	{
		bundleItems = GetBundleType();

		if(bundleItems != null && bundleItems.Length >= 2
		   && bundleItems[0] != null && bundleItems[1] != null)
		{
			// Read by AdjustScrollAndPrices to choose the scroll layout.
			isBundleEnabled = true;

			// Follows scrollUI, so the bundle stays hidden while the free shop has the scroll
			// panel turned off.
			NGUITools.SetActive(refs.iBundle, refs.scrollUI.activeSelf);
			refs.iBundleItemLbl2.text = bundleItems[0].value.ToString();
			refs.iBundleItemLbl3.text = bundleItems[1].value.ToString();

			string spriteName = string.Empty;

			//Set item sprites
			for(int i = 0; i < 2; ++i)
			{
				// GetItemNamesFromUI reads these sprite names back when the queued bundle is
				// missing, so renaming one here needs the same change there.
				if(bundleItems[i].itemType == mBundleItems.ItemType.bucks){
					spriteName = "bottom_buck_icon";
				}
				else if(bundleItems[i].itemType == mBundleItems.ItemType.goldBars){
					spriteName = "goldbar_bottom";
				}
				else if(bundleItems[i].itemType == mBundleItems.ItemType.potion){
					spriteName = "potion_bottom";
				}
				else if (bundleItems [i].itemType == mBundleItems.ItemType.spinToken) {
					spriteName = "bottom_token_icon";
				}

				if(i == 0){
					refs.iBundleItemImg2.spriteName = spriteName;
				}
				else{
					refs.iBundleItemImg3.spriteName = spriteName;
				}
			}

			refs.iBundleItemImg2.MakePixelPerfect();
			refs.iBundleItemImg3.MakePixelPerfect();

		}
		else{
			isBundleEnabled = false;
			NGUITools.SetActive(refs.iBundle, false);
		}
	}
	
	/// <summary>
	/// Starts the purchase of the given product.
	/// </summary>
	public static void Purchase(string pid, float price)
	{
		// pid and price are stored before StartPurchase, so the handlers report this purchase.
		currentItemPrice = price;
		//Report BankIAPTry to analytics
		cAnalyticsInterface.BankIAPTry(pid);

		//set the pid so we can have it in the failed/canceled handlers
		currentPid = pid;
		
		//show the waiting widget
		cHudDialogs.EnableWaiter();
		
		//start the purchase
		MSShopManager.StartPurchase(pid);
	}

	/// <summary>
	/// Occours when there there is no network available to finish purchase.
	/// </summary>
	public static void NetworkUnavailable()
	{
		cHudDialogs.ShowNetworkDialog();
	}
	
	/// <summary>
	/// Occours when the device can't make payments.
	/// </summary>
	public static void PurchasesDisabled()
	{
		//only show this dialog if on ios.
		if(gSimulation.platform == gSimulation.Platform.iOS){
			cHudDialogs.ShowEnableIOSPaymentsDialog();
		}
	}
	
	/// <summary>
	/// Occours when the purchase failed. 
	/// Theres no way to know for sure what reason. it could be because the google account isnt valid or, that the transaction was canceled
	/// but in our case, we should always assume there is something wrong with the google account.
	/// </summary>
	/// <param name="result">Result.</param>
	public static void PurchaseFailed(MSShopTranResult result)
	{
		cAnalyticsInterface.BankIAPFailed(currentPid);
		// Error code 3 shows the Google login dialog; every other code shows the generic error
		// dialog.
		if(result.errorCode == 3)
		{
			cHudDialogs.ShowGoogleLoginError();
		}
		else{
			cHudDialogs.ShowErrorDialog();
		}
	}
	
	/// <summary>
	/// Occours when a user cancels a transaction in progress.
	/// </summary>
	public static void PurchaseCanceled()
	{
		cAnalyticsInterface.BankIAPCancel(currentPid);
		
		//hide the waiting widget
		cHudDialogs.DisableWaiter();
	}
	
	/// <summary>
	/// Occours when a purchase completed
	/// </summary>
	public static void PurchaseComplete(MSShopTranResult result)
	{
		// A null result is only reported to the server. Nothing is awarded and the waiter is left
		// as it is.
		if(result == null)
		{
			string additionalInfo = string.Empty;
			if(result == null){
				additionalInfo = "MSShopTranResult object is null";
			}

			Singleton<cServerController>.Instance.SendBadData(gConstants.ErrorCodes.InAppNullExceptionError, additionalInfo);
			return;
		}
		
		// UserPaid is sent once. The flag is kept in cMasterPrefs, so later purchases skip it.
		if(!cMasterPrefs.Instance.PaidUserEventSent)
		{
			cAnalyticsInterface.UserPaid();
			cMasterPrefs.Instance.PaidUserEventSent = true;
		}

		string pid = result.productId;

		//hide the waiting widget
		cHudDialogs.DisableWaiter();

		// Stays 0 for the bronze key, the bundles and any pid not matched below. Those still reach
		// the save, the success event and the sound.
		int purchaseAmount = 0;

		// Find out what they bought.  Check the Welcome Offer first.
		if (pid == "com.alvezo.coinparty.google.coins_d0_v50_v3" || pid == "com.alvezo.coinparty.google.coins_d20_v50_v3" )
		{
			// The d0, d20 and d40 ids of one pack grant the same amount; a sale only changes which
			// id and price are used. The 50 coin pack has no d40 id.
			purchaseAmount = 50;
			AddCoins(50);
		}
		else if(pid == "com.alvezo.coinparty.google.coins_d0_v300_v3" || pid == "com.alvezo.coinparty.google.coins_d20_v300_v3" || pid == "com.alvezo.coinparty.google.coins_d40_v300_v3")
		{
			purchaseAmount = 300;
			AddCoins(300);
		}
		else if(pid == "com.alvezo.coinparty.google.coins_d0_v650_v3" || pid == "com.alvezo.coinparty.google.coins_d20_v650_v3" || pid == "com.alvezo.coinparty.google.coins_d40_v650_v3")
		{
			purchaseAmount = 650;
			AddCoins(650);
		}
		else if(pid == "com.alvezo.coinparty.google.coins_d0_v1500_v3" || pid == "com.alvezo.coinparty.google.coins_d20_v1500_v3" || pid == "com.alvezo.coinparty.google.coins_d40_v1500_v3")
		{
			purchaseAmount = 1500;
			AddCoins(1500);
		}
		else if(pid == "com.alvezo.coinparty.google.coins_d0_v4000_v3" || pid == "com.alvezo.coinparty.google.coins_d20_v4000_v3" || pid == "com.alvezo.coinparty.google.coins_d40_v4000_v3")
		{
			purchaseAmount = 4000;
			AddCoins(4000);
		}
		else if (pid == "com.alvezo.coinparty.google.partybucks_d0_v800_v3" || pid == "com.alvezo.coinparty.google.partybucks_d20_v800_v3" || pid == "com.alvezo.coinparty.google.partybucks_d40_v800_v3")
		{
			purchaseAmount = 800;
			AddBucks(800);
		}
		else if(pid == "com.alvezo.coinparty.google.partybucks_d0_v30_v3" || pid == "com.alvezo.coinparty.google.partybucks_d20_v30_v3" || pid == "com.alvezo.coinparty.google.partybucks_d40_v30_v3")
		{
			purchaseAmount = 30;
			AddBucks(30);
		}
		else if(pid == "com.alvezo.coinparty.google.partybucks_d0_v150_v3" || pid == "com.alvezo.coinparty.google.partybucks_d20_v150_v3" || pid == "com.alvezo.coinparty.google.partybucks_d40_v150_v3")
		{
			purchaseAmount = 150;
			AddBucks(150);
		}
		else if (pid == "com.alvezo.coinparty.google.spintokens_d0_v200_v3" || pid == "com.alvezo.coinparty.google.spintokens_d20_v200_v3" || pid == "com.alvezo.coinparty.google.spintokens_d40_v200_v3")
		{
			purchaseAmount = 200;
			AddTokens(200);
		}
		else if(pid == "com.alvezo.coinparty.google.spintokens_d0_v15_v3" || pid == "com.alvezo.coinparty.google.spintokens_d20_v15_v3" || pid == "com.alvezo.coinparty.google.spintokens_d40_v15_v3")
		{
			purchaseAmount = 15;
			AddTokens(15);
		}
		else if(pid == "com.alvezo.coinparty.google.spintokens_d0_v33_v3" || pid == "com.alvezo.coinparty.google.spintokens_d20_v33_v3" || pid == "com.alvezo.coinparty.google.spintokens_d40_v33_v3")
		{
			purchaseAmount = 33;
			AddTokens(33);
		}
		else if(pid == "com.alvezo.coinparty.google.potions_d0_v1_v3")
		{
			purchaseAmount = 1;
			AddPotions(1);
		}
		else if(pid == "com.alvezo.coinparty.google.potions_d0_v6_v3" || pid == "com.alvezo.coinparty.google.potions_d20_v6_v3" || pid == "com.alvezo.coinparty.google.potions_d40_v6_v3")
		{
			purchaseAmount = 6;
			AddPotions(6);
		}				
		else if(pid == "com.alvezo.coinparty.google.potions_d0_v20_v3" || pid == "com.alvezo.coinparty.google.potions_d20_v20_v3" || pid == "com.alvezo.coinparty.google.potions_d40_v20_v3")
		{
			purchaseAmount = 20;
			AddPotions(20);
		}
		else if(pid == "com.alvezo.coinparty.google.gbars_d0_v200_v3" || pid == "com.alvezo.coinparty.google.gbars_d20_v200_v3" || pid == "com.alvezo.coinparty.google.gbars_d40_v200_v3")
		{
			purchaseAmount = 200;
			AddGoldBars(purchaseAmount);
		}
		else if(pid == "com.alvezo.coinparty.google.gbars_d0_v1000_v3" || pid == "com.alvezo.coinparty.google.gbars_d20_v1000_v3" || pid == "com.alvezo.coinparty.google.gbars_d40_v1000_v3")
		{
			purchaseAmount = 1000;
			AddGoldBars(purchaseAmount);
		}
		else if(pid == "com.alvezo.coinparty.google.gbars_d0_v6000_v3" || pid == "com.alvezo.coinparty.google.gbars_d20_v6000_v3" || pid == "com.alvezo.coinparty.google.gbars_d40_v6000_v3")
		{
			purchaseAmount = 6000;
			AddGoldBars(purchaseAmount);
		}
		else if(pid == "com.alvezo.coinparty.google.bronzekey_d0_v1_v3")
		{
			cQuestCard.isCellPurchased = true;
			cQuestCard.RevealCell(cQuestCard.cardsTableId);
		}
		else if(pid == "com.alvezo.coinparty.google.ibundle_v3")
		{
			PurchaseCompletIBundle();
		}
		else if(pid == "com.alvezo.coinparty.google.ebundle_v3")
		{
			PurchaseCompletEBundle();
		}
		
		EncPlayerPrefs.WriteToDisk();
		
		//send analytics
		cAnalyticsInterface.BankIAPSuccess(result.productId, currentItemPrice, purchaseAmount);
		
		cAudio.PlaySound(cAudio.Sound.coinBuyComplete);

		// Resources just changed, so bundle qualification is checked again. This only has an
		// effect while the shop is on screen.
		RecalculateBundle();
	}
	
	/// <summary>
	/// Handle IBuddle completion
	/// </summary>
	private static void PurchaseCompletIBundle()
	{
		int amount = 150;

		cData.AddCoins(amount);

		//In the rare occasion, that the bundle has, aka, the user's levels is changed mid calculation and thus
		//resetting the Array to null - then just to be safe we add coins and items manually
		mBundleItems.ItemType itemType;

		// Each slot comes from the queued copy first. Failing that, it is read back from the
		// shop's bundle sprites. Failing that, the last branch grants all four items and returns
		// without reading further slots.
		for(int i = 0; i < 2; ++i)
		{
			if(gSimulation.bundleItemsInBuyQueue != null && gSimulation.bundleItemsInBuyQueue[i] != null)
			{
				itemType = gSimulation.bundleItemsInBuyQueue[i].itemType;
				amount = gSimulation.bundleItemsInBuyQueue[i].value;
				AwardUserBundleItem(itemType, amount);
			}
			// Pick up items from the UI if there is no 2nd array value
			else if (cUI.activeId == cUI.UI.shop && refs != null && refs.iBundleItemImg2 != null)
			{
				string itemSpriteName = i == 0 ? refs.iBundleItemImg2.spriteName : refs.iBundleItemImg3.spriteName;
				// Sets quantityFromUI as a side effect, so it must run before quantityFromUI is
				// read on the next line.
				itemType = GetItemNamesFromUI(itemSpriteName);
				AwardUserBundleItem(itemType, quantityFromUI);
			}
			else
			{
				// Same fixed amounts as GetItemNamesFromUI uses: 15 bucks, 30 gold bars, 5
				// potions, 8 spin tokens.
				cData.AddDollars(15);
				cData.AddGoldbars(30);
				cData.AddPotions(5);
				cData.AddSpinTokens(8);

				RefreshLabels();
				return;
			}
		}

		RefreshLabels();
	}

	/// <summary>
	/// Maps a sprite name written by SetBundleData back to an item type and stores that item's
	/// amount in quantityFromUI. Any other name, including an empty one, counts as 8 spin tokens.
	/// </summary>
	private static mBundleItems.ItemType GetItemNamesFromUI(string imgName)
	{
		mBundleItems.ItemType type = mBundleItems.ItemType.none;
		if(imgName == "bottom_buck_icon"){
			type = mBundleItems.ItemType.bucks;
			quantityFromUI = 15;
		}
		else if(imgName == "goldbar_bottom"){
			type = mBundleItems.ItemType.goldBars;
			quantityFromUI = 30;
		}
		else if(imgName == "potion_bottom"){
			quantityFromUI = 5;
			type = mBundleItems.ItemType.potion;
		}
		else if (imgName == "bottom_token_icon"){
			quantityFromUI = 8;
			type = mBundleItems.ItemType.spinToken;
		}
		else{
			quantityFromUI = 8;
			type = mBundleItems.ItemType.spinToken;
		}

		return type;
	}

	private static void AwardUserBundleItem(mBundleItems.ItemType type, int quantity)
	{
		if(type == mBundleItems.ItemType.bucks){
			cData.AddDollars(quantity);
		}
		else if(type == mBundleItems.ItemType.goldBars){
			cData.AddGoldbars(quantity);
		}
		else if(type == mBundleItems.ItemType.potion){
			cData.AddPotions(quantity);
		}
		else if(type == mBundleItems.ItemType.spinToken){
			cData.AddSpinTokens(quantity);
		}
	}
	
	/// <summary>
	/// Handle EBundle completion
	/// </summary>
	private static void PurchaseCompletEBundle()
	{
		// E bundle contents are fixed: 300 coins, 30 bucks, 6 potions, 15 spin tokens.
		cData.AddCoins(300);
		cData.AddDollars(30);
		cData.AddPotions(6);
		cData.AddSpinTokens(15);

		if(cUI.activeId == cUI.UI.shop){
			RefreshLabels();
		}
		else if(cUI.activeId == cUI.UI.mainMenu)
		{
			if(gSimulation.isMenuOpened){
				cMainMenu.ShowMenuDialog();
				cHud.UpdatePotionCount();
			}
			else{
				cHud.UpdatePotionCount();
				cHud.SetCoinText(cMasterPrefs.Instance.Coins.ToString());
			}
		}
	}

	/// <summary>
	/// Recalculates the bundle.
	/// </summary>
	private static void RecalculateBundle()
	{
		if (cUI.activeId == cUI.UI.shop)
		{
			SetBundleData();
			AdjustScrollAndPrices();
		}
	}

	/// <summary>
	/// Release references
	/// </summary>
	public static void OnClose()
	{
		isFreeShopOpen = false;
		isFreeShopRedirect = false;
		// With refs cleared, RefreshLabels and SnapCameraToTab, which both check it, do nothing
		// after the shop closes.
		refs = null;
		Resources.UnloadUnusedAssets ();
	}

	/// <summary>
	/// Shows default or sales banner
	/// </summary>
	public static void SetBanner()
	{
		if(cEventsManager.IsEventSaleValid())
		{
			isSaleEnabled = true;
			NGUITools.SetActive(refs.banner40, true);
			NGUITools.SetActive(refs.banner20, false);
			NGUITools.SetActive(refs.banner, false);
		}
		else if (cUtils.IsWeekend)
		{
			isSaleEnabled = true;
			NGUITools.SetActive(refs.banner20, true);
			NGUITools.SetActive(refs.banner40, false);
			NGUITools.SetActive(refs.banner, false);
		}
		else{
			isSaleEnabled = false;
			NGUITools.SetActive(refs.banner20, false);
			NGUITools.SetActive(refs.banner40, false);
			NGUITools.SetActive(refs.banner, true);
		}
	}

	/// <summary>
	/// Updates the prices.
	/// </summary>
	/// <param name="shouldShow">If set to <c>true</c> should show.</param>
	private static void UpdatePrices(bool shouldShow)
	{
		UpdatePricesOfCellsGroup(refs.coinCells, shouldShow);
		UpdatePricesOfCellsGroup(refs.dollarCells, shouldShow);
		UpdatePricesOfCellsGroup(refs.spinTokenCells, shouldShow);
		UpdatePricesOfCellsGroup(refs.potionCells, shouldShow);
		UpdatePricesOfCellsGroup(refs.goldBarCells, shouldShow);
	}

	/// <summary>
	/// Updates the prices of cells group.
	/// </summary>
	/// <param name="cellsGroup">Cells group.</param>
	/// <param name="shouldShow">If set to <c>true</c> should show.</param>
	private static void UpdatePricesOfCellsGroup(GameObject[] cellsGroup, bool shouldShow)
	{
		foreach(GameObject obj in cellsGroup)
		{
			// Every sale other than d40 uses the weekend factor, none included. With no sale, the
			// cells are only updated with shouldShow false.
			float factor = (sale == Sale.d40) ? EVENT_SALE_FACTOR : WEEKEND_SALE_FACTOR;
			obj.GetComponent<pShopTabRef>().UpdateCell(factor, shouldShow);
		}
	}

	/// <summary>
	/// Adjusts the scroll and prices depending on sales and bundle values.
	/// </summary>
	private static void AdjustScrollAndPrices()
	{
		// Four layouts, one for each combination of bundle and sale shown or hidden. Only the sale
		// layouts move topLeftBound; otherwise it keeps whatever position it had before.
		if(isBundleEnabled && !isSaleEnabled)
		{
			//Adjust scroll
			refs.bottomRightBound.transform.localPosition = new Vector3(258f, -245f, 0);
			refs.dragComp.transform.localPosition = new Vector3(refs.dragComp.transform.localPosition.x, 298f, 0);
		}
		else if(isBundleEnabled && isSaleEnabled)
		{
			//Adjust scroll
			refs.topLeftBound.transform.localPosition = new Vector3(-260f, 297f, 0);
			refs.bottomRightBound.transform.localPosition = new Vector3(258f, -245f, 0);
			refs.dragComp.transform.localPosition = new Vector3(refs.dragComp.transform.localPosition.x, 323f, 0);
		}
		else if(isSaleEnabled && !isBundleEnabled)
		{
			refs.topLeftBound.transform.localPosition = new Vector3(-260f, 297f, 0);
			refs.bottomRightBound.transform.localPosition = new Vector3(258f, -390f, 0);
			refs.dragComp.transform.localPosition = new Vector3(refs.dragComp.transform.localPosition.x, 250f, 0);
		}
		else if(!isSaleEnabled && !isBundleEnabled)
		{
			refs.bottomRightBound.transform.localPosition = new Vector3(258f, -390f, 0);
			refs.dragComp.transform.localPosition = new Vector3(refs.dragComp.transform.localPosition.x, 210f, 0);
		}

		//Refresh prices if sales are enabled
		if(isSaleEnabled){
			// Prices are only pushed while a sale is on. Turning them off is left to
			// HideFreeShopUI.
			UpdatePrices(true);
		}
	}
	
	#region FreeShop

	/// <summary>
	/// Shows the free shop UI.
	/// </summary>
	public static void ShowFreeShopUI()
	{
		isFreeShopOpen = true;

		//Disable draggable panel
		refs.dragComp.enabled = false;
		//Set proper panels
		refs.scrollDetector.SetActive(false);
		NGUITools.SetActive(refs.offerWallUI, true);
		NGUITools.SetActive(refs.banner20, false);
		NGUITools.SetActive(refs.banner40, false);
		NGUITools.SetActive(refs.scrollUI, false);
		refs.iBundle.SetActive(false);

		//Sampples color from FREESHOP sprite provided by the art dept
		refs.camera.camera.backgroundColor = new Color32(9, 38, 46, 255);
		refs.glow_right.color = new Color32(15, 68, 77, 255);
		refs.title.text = "FREE SHOP";

		//Set counts panel to the right position in the freeshop
		refs.countsGroup.transform.localPosition =
			new Vector3(refs.countsGroup.transform.localPosition.x, -390f, 0f);

		//Calls offers wall manage
		cFreeShop.OnOpen();
	}

	/// <summary>
	/// Hides the free shop UI.
	/// </summary>
	public static void HideFreeShopUI()
	{
		isFreeShopOpen = false;

		NGUITools.SetActive(refs.offerWallUI, false);
		NGUITools.SetActive(refs.scrollUI, true);
		// Must run before RecalculateBundle. AdjustScrollAndPrices inside it reads isSaleEnabled,
		// and only SetBanner sets that flag.
		SetBanner();
		RecalculateBundle();

		//Samples color from COINSHOP as provided by the art dept
		refs.camera.camera.backgroundColor = new Color32(0, 62, 57, 255);
		refs.dragComp.enabled = true;
		refs.scrollDetector.SetActive(true);

		// Same test as SetSaleMode. Without a sale, the cells are told not to show sale prices.
		bool isSales = cUtils.IsWeekend || cEventsManager.IsEventSaleValid();

		if(!isSales){
			UpdatePrices(false);
		}

		// Puts the counts panel back from the -390 position used by the free shop.
		refs.countsGroup.transform.localPosition =
			new Vector3(refs.countsGroup.transform.localPosition.x, 368.7f, 0f);

		refs.glow_right.color = new Color32(0, 135, 107, 255);
		refs.title.text = "COIN SHOP";
	}
	#endregion

	/// <summary>
	/// Refreshes all resources labels
	/// </summary>
	public static void RefreshLabels()
	{
		// Can be called from any screen. It only acts while the shop is active and its refs are
		// loaded.
		if(cUI.activeId == cUI.UI.shop && refs != null && refs.lblBucks != null)
		{
			refs.lblBucks.text = cMasterPrefs.Instance.Dollars.ToString();
			refs.lblCoins.text = cMasterPrefs.Instance.Coins.ToString();
			refs.lblTokens.text = cMasterPrefs.Instance.SpinTokens.ToString();
			refs.lblPotion.text = cMasterPrefs.Instance.InstantKarmaCount.ToString();
			refs.lblGoldBars.text = cMasterPrefs.Instance.GoldBars.ToString();
		}
	}
	
	
	/// <summary>
	/// Adds coins
	/// </summary>
	public static void AddCoins(int amount)
	{
		int newTotal = cData.AddCoins(amount);

		// Outside the shop, only the main-menu HUD coin text is refreshed here; RefreshLabels
		// covers the shop.
		if(cUI.activeId == cUI.UI.mainMenu)
		{
			cHud.SetCoinText(newTotal.ToString());
		}

		RefreshLabels();
	}

	/// <summary>
	/// Adds bucks
	/// </summary>
	public static void AddBucks(int amount)
	{
		cData.AddDollars(amount);
		RefreshLabels();
	}

	/// <summary>
	/// Adds tokens.
	/// </summary>
	public static void AddTokens(int amount)
	{
		cData.AddSpinTokens(amount);
		RefreshLabels();
	}
	
	/// <summary>
	/// Adds amount of potions.
	/// </summary>
	public static void AddPotions(int amount)
	{
		cData.AddPotions(amount);
		
		// The karma dialog's buy button is refreshed too, since potion count affects it only on
		// the main menu path.
		if(cUI.activeId == cUI.UI.mainMenu){
			cHud.UpdatePotionCount();
			cHudDialogs.UpdateKarmaDlgBuyBtn();
		}

		if(cUI.activeId == cUI.UI.shop){
			RefreshLabels();
		}
	}
	
	/// <summary>
	/// Adds gold bars
	/// </summary>
	public static void AddGoldBars(int amount)
	{
		cData.AddGoldbars(amount);
		RefreshLabels();
	}
	#region Products from Google
/// 
	/// Buys
	/// 
	
	/// <summary>
	/// Buys 4000 coins
	/// </summary>
	public static void Buy4000Coins()
	{
		if(sale == Sale.none)
		{
			Purchase ("com.alvezo.coinparty.google.coins_d0_v4000_v3", 49.99f);
		}
		else if(sale == Sale.d20)
		{
			Purchase ("com.alvezo.coinparty.google.coins_d20_v4000_v3", 39.99f);
		}
		else{
			Purchase ("com.alvezo.coinparty.google.coins_d40_v4000_v3", 29.99f);
		}
	}
	
	/// <summary>
	/// Buys 1500 coins
	/// </summary>
	public static void Buy1500Coins()
	{
		if(sale == Sale.none)
		{
			Purchase ("com.alvezo.coinparty.google.coins_d0_v1500_v3", 19.99f);
		}
		else if(sale == Sale.d20)
		{
			Purchase ("com.alvezo.coinparty.google.coins_d20_v1500_v3", 15.99f);
		}
		else{
			Purchase ("com.alvezo.coinparty.google.coins_d40_v1500_v3", 11.99f);
		}
	}
	
	/// <summary>
	/// Buys 650 coins
	/// </summary>
	public static void Buy650Coins()
	{
		if(sale == Sale.none)
		{
			Purchase ("com.alvezo.coinparty.google.coins_d0_v650_v3", 9.99f);
		}
		else if(sale == Sale.d20)
		{
			Purchase ("com.alvezo.coinparty.google.coins_d20_v650_v3", 7.99f);
		}
		else{
			Purchase ("com.alvezo.coinparty.google.coins_d40_v650_v3", 5.99f);
		}
	}
	
	/// <summary>
	/// Buys 300 coins
	/// </summary>
	public static void Buy300Coins()
	{
		if(sale == Sale.none)
		{
			Purchase ("com.alvezo.coinparty.google.coins_d0_v300_v3", 4.99f);
		}
		else if(sale == Sale.d20)
		{
			Purchase ("com.alvezo.coinparty.google.coins_d20_v300_v3", 3.99f);
		}
		else{
			Purchase ("com.alvezo.coinparty.google.coins_d40_v300_v3", 2.99f);
		}
	}
	
	/// <summary>
	/// Buys 50 coins
	/// </summary>
	public static void Buy50Coins()
	{
		// One price whatever the sale, which matches PurchaseComplete having no d40 id for 50
		// coins.
		Purchase ("com.alvezo.coinparty.google.coins_d0_v50_v3", 0.99f);
	}
	
	/// <summary>
	/// Buys 800 bucks
	/// </summary>
	public static void Buy800Bucks()
	{
		if(sale == Sale.none)
		{
			Purchase ("com.alvezo.coinparty.google.partybucks_d0_v800_v3", 99.99f);
		}
		else if(sale == Sale.d20)
		{
			Purchase ("com.alvezo.coinparty.google.partybucks_d20_v800_v3", 79.99f);
		}
		else{
			Purchase ("com.alvezo.coinparty.google.partybucks_d40_v800_v3", 59.99f);
		}
	}
	
	/// <summary>
	/// Buys  150 bucks
	/// </summary>
	public static void Buy150Bucks()
	{
		if(sale == Sale.none)
		{
			Purchase ("com.alvezo.coinparty.google.partybucks_d0_v150_v3", 19.99f);
		}
		else if(sale == Sale.d20)
		{
			Purchase ("com.alvezo.coinparty.google.partybucks_d20_v150_v3", 15.99f);
		}
		else{
			Purchase ("com.alvezo.coinparty.google.partybucks_d40_v150_v3", 11.99f);
		}
	}
	
	/// <summary>
	/// Buys 30 bucks
	/// </summary>
	public static void Buy30Bucks()
	{
		if(sale == Sale.none)
		{
			Purchase ("com.alvezo.coinparty.google.partybucks_d0_v30_v3", 4.99f);
		}
		else if(sale == Sale.d20)
		{
			Purchase ("com.alvezo.coinparty.google.partybucks_d20_v30_v3", 3.99f);
		}
		else{
			Purchase ("com.alvezo.coinparty.google.partybucks_d40_v30_v3", 2.99f);
		}
	}
	#endregion
	//Tokens
	
	/// <summary>
	/// Buys 200 tokens
	/// </summary>
	public static void Buy200Tokens()
	{
		if(sale == Sale.none)
		{
			Purchase ("com.alvezo.coinparty.google.spintokens_d0_v200_v3", 49.99f);
		}
		else if(sale == Sale.d20)
		{
			Purchase ("com.alvezo.coinparty.google.spintokens_d20_v200_v3", 39.99f);
		}
		else{
			Purchase ("com.alvezo.coinparty.google.spintokens_d40_v200_v3", 29.99f);
		}
	}
	
	/// <summary>
	/// Buys 33 tokens
	/// </summary>
	public static void Buy33Tokens()
	{
		if(sale == Sale.none)
		{
			Purchase ("com.alvezo.coinparty.google.spintokens_d0_v33_v3", 9.99f);
		}
		else if(sale == Sale.d20)
		{
			Purchase ("com.alvezo.coinparty.google.spintokens_d20_v33_v3", 7.99f);
		}
		else{
			Purchase ("com.alvezo.coinparty.google.spintokens_d40_v33_v3", 5.99f);
		}
	}
	
	/// <summary>
	/// Buys 15 tokens
	/// </summary>
	public static void Buy15Tokens()
	{
		if(sale == Sale.none)
		{
			Purchase ("com.alvezo.coinparty.google.spintokens_d0_v15_v3", 4.99f);
		}
		else if(sale == Sale.d20)
		{
			Purchase ("com.alvezo.coinparty.google.spintokens_d20_v15_v3", 3.99f);
		}
		else{
			Purchase ("com.alvezo.coinparty.google.spintokens_d40_v15_v3", 2.99f);
		}
	}
	
	//Potions
	
	/// <summary>
	/// Buys 20 potions
	/// </summary>
	public static void Buy20Potions()
	{
		if(sale == Sale.none)
		{
			Purchase ("com.alvezo.coinparty.google.potions_d0_v20_v3", 12.99f);
		}
		else if(sale == Sale.d20)
		{
			Purchase ("com.alvezo.coinparty.google.potions_d20_v20_v3", 9.99f);
		}
		else{
			Purchase ("com.alvezo.coinparty.google.potions_d40_v20_v3", 7.99f);
		}
	}
	
	/// <summary>
	/// Buys 6 potions
	/// </summary>
	public static void Buy6Potions()
	{
		if(sale == Sale.none)
		{
			Purchase ("com.alvezo.coinparty.google.potions_d0_v6_v3", 4.99f);
		}
		else if(sale == Sale.d20)
		{
			Purchase ("com.alvezo.coinparty.google.potions_d20_v6_v3", 3.99f);
		}
		else{
			Purchase ("com.alvezo.coinparty.google.potions_d40_v6_v3", 2.99f);
		}
	}
	
	/// <summary>
	/// Buys 1 potions
	/// </summary>
	public static void Buy1Potions()
	{
		cUI.sender = cUI.UI.potion;
		cAnalyticsInterface.BankOpen();

		Purchase ("com.alvezo.coinparty.google.potions_d0_v1_v3", 0.99f);
	}
	
	//GBars
	
	/// <summary>
	/// Buys 6000 gold bars
	/// </summary>
	public static void Buy6000GoldeBars()
	{
		if(sale == Sale.none)
		{
			Purchase ("com.alvezo.coinparty.google.gbars_d0_v6000_v3", 99.99f);
		}
		else if(sale == Sale.d20)
		{
			Purchase ("com.alvezo.coinparty.google.gbars_d20_v6000_v3", 79.99f);
		}
		else{
			Purchase ("com.alvezo.coinparty.google.gbars_d40_v6000_v3", 59.99f);
		}
	}
	
	/// <summary>
	/// Buys 1000 gold bars
	/// </summary>
	public static void Buy1000GoldeBars()
	{
		if(sale == Sale.none)
		{
			Purchase ("com.alvezo.coinparty.google.gbars_d0_v1000_v3", 19.99f);
		}
		else if(sale == Sale.d20)
		{
			Purchase ("com.alvezo.coinparty.google.gbars_d20_v1000_v3", 14.99f);
		}
		else{
			Purchase ("com.alvezo.coinparty.google.gbars_d40_v1000_v3", 11.99f);
		}
	}
	
	/// <summary>
	/// Buys 200 gold bars
	/// </summary>
	public static void Buy200GoldeBars()
	{
		if(sale == Sale.none)
		{
			Purchase ("com.alvezo.coinparty.google.gbars_d0_v200_v3", 4.99f);
		}
		else if(sale == Sale.d20)
		{
			Purchase ("com.alvezo.coinparty.google.gbars_d20_v200_v3", 3.99f);
		}
		else{
			Purchase ("com.alvezo.coinparty.google.gbars_d40_v200_v3", 2.99f);
		}
	}
	
	//Bronze key for quest
	/// <summary>
	/// Buys the bronze key.
	/// </summary>
	public static void BuyBronzeKey()
	{
		Purchase ("com.alvezo.coinparty.google.bronzekey_d0_v1_v3", 4.99f);
	}

	//Bundles
	/// <summary>
	/// Buys the I bundle.
	/// </summary>
	public static void BuyIBundle()
	{
		if(bundleItems != null
		   && bundleItems.Length >= 2
		   && bundleItems[0] != null 
		   && bundleItems[1] != null)
		{
			// Copies the entries into new objects, so PurchaseCompletIBundle awards what the user
			// saw at buy time. This holds even if SetBundleData replaces bundleItems before the
			// store answers.
			mBundleItems[] arr = new mBundleItems[2];
			arr[0] = new mBundleItems();
			arr[0].itemType = bundleItems[0].itemType;
			arr[0].value = bundleItems[0].value;
			arr[1] = new mBundleItems();
			arr[1].itemType = bundleItems[1].itemType;
			arr[1].value = bundleItems[1].value;
			
			gSimulation.bundleItemsInBuyQueue = arr;
			
			Purchase ("com.alvezo.coinparty.google.ibundle_v3", 4.99f);
		}
		else{
			//Cancel purchase
			isBundleEnabled = false;//Actually they shouldb't be able to see them
			// With no valid bundle, no purchase starts; the bundle is hidden and the layout is
			// redone without it.
			NGUITools.SetActive(refs.iBundle, false);
			AdjustScrollAndPrices();
		}
	}
	
	/// <summary>
	/// Buys the E bundle
	/// </summary>
	public static void BuyEBundle()
	{
		Purchase ("com.alvezo.coinparty.google.ebundle_v3", 9.99f);
	}
	#region GetBundles
	/// <summary>
	/// Gets the two bundle items the user qualifies for, or null if there are fewer than two.
	/// </summary>
	public static mBundleItems[] GetBundleType()
	{
		// Holds only the last pick. That still keeps the two slots distinct, because the method
		// returns at the second pick, so the only possible repeat is the item picked just before.
		int pickedIndex = -1;
		int pickedCount = 0;
		
		int[] playerStatsLst = new int[]{cMasterPrefs.Instance.InstantKarmaCount, cMasterPrefs.Instance.Dollars, cMasterPrefs.Instance.SpinTokens, cMasterPrefs.Instance.GoldBars};
		mBundleItems.ItemType[] bundleItemsLst = new mBundleItems.ItemType[] { mBundleItems.ItemType.potion, mBundleItems.ItemType.bucks, mBundleItems.ItemType.spinToken, mBundleItems.ItemType.goldBars };
		mBundleItems[] returnArray = new mBundleItems[2];

		// Row 0 of itemsCheckValueLst is tried first, then row 1, and the first two hits are kept.
		// Columns follow playerStatsLst: potions, dollars, spin tokens, gold bars. Example:
		// potions 0, dollars 50, tokens 100 and gold bars 10, checked against row 0 {0,10,0,30},
		// pick potion (3) and gold bars (30). The method then returns without reading row 1.
		for(int i = 0; i < 2; ++i)
		{
			for(int x = 0; x < playerStatsLst.Length; ++x)
			{
				//Qualify user
				if(playerStatsLst[x] <= itemsCheckValueLst[i, x] && pickedIndex != x)
				{
					++pickedCount;
					pickedIndex = x;
					
					returnArray[pickedCount - 1] = new mBundleItems();
					returnArray[pickedCount - 1].itemType = bundleItemsLst[x];
					returnArray[pickedCount - 1].value = itemsValueLst[x];
					
					//We have 2 items assigned
					if(pickedCount == returnArray.Length)
					{
						return returnArray;
					}
				}
			}
		}
		
		// A single hit across both rows is dropped. Callers treat null as no bundle and hide it.
		return null;
	}
	#endregion
}
