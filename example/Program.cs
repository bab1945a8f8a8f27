/*
 * Starts the game by adding pMain to a new object, whose Awake loads the economy and initializes
 * cShop, then hands it a shop kit built in memory, opens the shop and prints the shop's state.
 * Each later line of standard input names a public static cShop method followed by its argument;
 * Run finds that method by reflection, calls it and prints the state again. Print reads its data
 * through cShop.refs, so Main first calls it only after OpenShop. At the end of input the shop is
 * closed.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part: starts the game, builds the shop kit the scene would hold, opens the shop and
/// runs one cShop method a line of standard input, as the kit's buttons and other screens would.
/// </summary>
public static class Program
{
	//Full prices of each group's five cells
	private static readonly float[] cellPrices = new float[] { 0.99f, 4.99f, 9.99f, 19.99f, 49.99f };

	public static void Main()
	{
		pMain main = Start();
		main.OpenShop();
		Print();

		string line;
		// ReadLine gives null only at the end of input, which ends the loop and leads on to
		// CloseShop.
		while((line = Console.ReadLine()) != null)
		{
			// Dropping empty entries keeps runs of spaces from making empty words, and a blank
			// line gives no words and is skipped.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length > 0)
			{
				Run(words);
			}
		}

		main.CloseShop();
	}

	/// <summary>
	/// Creates the Main object, whose Awake loads the game, and hands it the shop kit.
	/// </summary>
	public static pMain Start()
	{
		// AddComponent runs Awake before returning, so the economy load and cShop.Initialize
		// happen here while shopKit is still null.
		pMain main = new GameObject("Main").AddComponent<pMain>();
		// Must be set before OpenShop, which passes this kit to cShop.OnOpen.
		main.shopKit = BuildShopKit();
		return main;
	}

	/// <summary>
	/// Calls the cShop method the words name, with its one argument where it takes one.
	/// </summary>
	private static void Run(string[] words)
	{
		// A method qualifies when its name is the first word, it has as many parameters as there
		// are remaining words, and each parameter is an int or an enum. For "X 3", only
		// one-parameter methods named X qualify, and the first match in reflection order wins.
		MethodInfo method = typeof(cShop).GetMethods(BindingFlags.Public | BindingFlags.Static)
			.FirstOrDefault(m => m.Name == words[0] && m.GetParameters().Length == words.Length - 1
				&& m.GetParameters().All(p => p.ParameterType == typeof(int) || p.ParameterType.IsEnum));
		if(method == null)
		{
			Console.WriteLine("Unknown command: " + string.Join(" ", words));
			return;
		}

		object[] args;
		try
		{
			// Each parameter is parsed from the second word. Enums go through Enum.Parse, which
			// matches names case-sensitively and also takes a number, and ints go through
			// int.Parse.
			args = method.GetParameters().Select(p => p.ParameterType.IsEnum
				? Enum.Parse(p.ParameterType, words[1]) : (object)int.Parse(words[1])).ToArray();
		}
		catch(Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
		{
			// int.Parse throws FormatException on non-numbers and OverflowException outside the
			// int range, and Enum.Parse throws ArgumentException on an unknown name.
			Console.WriteLine("Bad argument: " + string.Join(" ", words));
			return;
		}
		Console.WriteLine("> " + string.Join(" ", words));
		// An exception thrown by the method arrives wrapped in TargetInvocationException and is
		// not caught here.
		method.Invoke(null, args);
		Print();
	}

	/// <summary>
	/// Prints the shop's labels, title, banner, bundle offer, springing panel and dialog.
	/// </summary>
	private static void Print()
	{
		pUIShopReferences refs = cShop.refs;
		Console.WriteLine("coins " + refs.lblCoins.text + ", bucks " + refs.lblBucks.text + ", tokens " + refs.lblTokens.text
			+ ", potions " + refs.lblPotion.text + ", gold bars " + refs.lblGoldBars.text
			+ ", coin prices " + string.Join(" ", refs.coinCells.Select(c => c.GetComponent<pShopTabRef>().lblPrice.text)));

		// The 40% banner wins over the 20% one, and both win over the default; the kit starts with
		// only the default one active.
		string banner = refs.banner40.activeSelf ? "40% sale" : refs.banner20.activeSelf ? "20% sale" : refs.banner.activeSelf ? "default" : "none";
		string bundle = refs.iBundle.activeSelf
			? refs.iBundleItemLbl2.text + " " + refs.iBundleItemImg2.spriteName + " + " + refs.iBundleItemLbl3.text + " " + refs.iBundleItemImg3.spriteName
			: "hidden";
		// The panel has a SpringPosition only once something has added one, for example
		// SpringPosition.Begin; until then that part of the line is left out.
		SpringPosition spring = refs.dragComp.GetComponent<SpringPosition>();
		Console.WriteLine(refs.title.text + ", banner " + banner + ", bundle " + bundle
			+ (spring != null ? ", panel springs to y " + spring.target.y : "")
			+ ", dialog " + cHudDialogs.shownDialog + (cHudDialogs.isWaiterOn ? ", waiter on" : ""));
	}

	/// <summary>
	/// Builds the shop kit as the scene holds it.
	/// </summary>
	private static GameObject BuildShopKit()
	{
		GameObject kit = new GameObject("ShopKit");
		GameObject root = Child(kit, "UIShopReferences");
		pUIShopReferences refs = root.AddComponent<pUIShopReferences>();

		refs.banner = Child(root, "banner");
		refs.banner20 = Child(root, "banner20");
		refs.banner40 = Child(root, "banner40");
		// Only the default banner starts active; the offer wall and the jungle header and footer
		// also start hidden.
		refs.banner20.SetActive(false);
		refs.banner40.SetActive(false);
		refs.scrollDetector = Child(root, "scrollDetector");
		refs.offerWallUI = Child(root, "offerWallUI");
		refs.offerWallUI.SetActive(false);
		refs.scrollUI = Child(root, "scrollUI");
		refs.iBundle = Child(root, "iBundle");
		refs.countsGroup = Child(root, "countsGroup");
		refs.topLeftBound = Child(root, "topLeftBound");
		refs.bottomRightBound = Child(root, "bottomRightBound");
		refs.backBtn = Child(root, "backBtn");
		refs.backBtn.AddComponent<UISprite>().spriteName = "back_button";
		refs.camera = Child(root, "camera");
		refs.camera.AddComponent<Camera>();
		refs.jungleHeaderFooterParent = Child(root, "jungleHeaderFooterParent");
		refs.jungleHeaderFooterParent.SetActive(false);
		refs.oceanHeaderFooterParent = Child(root, "oceanHeaderFooterParent");

		refs.coinCells = Cells(root, "coinCells");
		refs.dollarCells = Cells(root, "dollarCells");
		refs.spinTokenCells = Cells(root, "spinTokenCells");
		refs.potionCells = Cells(root, "potionCells");
		refs.goldBarCells = Cells(root, "goldBarCells");

		refs.tabTitles = new GameObject[5];
		for(int i = 0; i < refs.tabTitles.Length; ++i)
		{
			refs.tabTitles[i] = Child(root, "tabTitle" + i);
			// Each title sits 1.5 below the previous one, so title 3 is at y -4.5.
			refs.tabTitles[i].transform.localPosition = new Vector3(0f, -1.5f * i, 0f);
			Child(refs.tabTitles[i], "bg").AddComponent<UISprite>().spriteName = "main_title_all_four_tabs_bg";
			Child(refs.tabTitles[i], "label").AddComponent<UILabel>();
		}

		refs.title = Child(root, "title").AddComponent<UILabel>();
		refs.title.text = "COIN SHOP";
		refs.lblBucks = Child(root, "lblBucks").AddComponent<UILabel>();
		refs.lblCoins = Child(root, "lblCoins").AddComponent<UILabel>();
		refs.lblTokens = Child(root, "lblTokens").AddComponent<UILabel>();
		refs.lblPotion = Child(root, "lblPotion").AddComponent<UILabel>();
		refs.lblGoldBars = Child(root, "lblGoldBars").AddComponent<UILabel>();
		refs.iBundleItemLbl2 = Child(refs.iBundle, "iBundleItemLbl2").AddComponent<UILabel>();
		refs.iBundleItemLbl3 = Child(refs.iBundle, "iBundleItemLbl3").AddComponent<UILabel>();
		refs.glow_right = Child(root, "glow_right").AddComponent<UISprite>();
		refs.iBundleItemImg2 = Child(refs.iBundle, "iBundleItemImg2").AddComponent<UISprite>();
		refs.iBundleItemImg3 = Child(refs.iBundle, "iBundleItemImg3").AddComponent<UISprite>();
		refs.dragComp = Child(root, "dragComp").AddComponent<UIDraggablePanel>();

		return kit;
	}

	/// <summary>
	/// Makes one cell for each entry of cellPrices, with cell i priced cellPrices[i]. UpdateCell
	/// with shouldShow false writes the full price, so cell 1 shows 4.99 in the culture's decimal
	/// format.
	/// </summary>
	private static GameObject[] Cells(GameObject parent, string name)
	{
		GameObject[] cells = new GameObject[cellPrices.Length];
		for(int i = 0; i < cells.Length; ++i)
		{
			cells[i] = Child(parent, name + i);
			pShopTabRef cell = cells[i].AddComponent<pShopTabRef>();
			cell.fullPrice = cellPrices[i];
			cell.lblPrice = cells[i].AddComponent<UILabel>();
			cell.UpdateCell(0f, false);
		}
		return cells;
	}

	private static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		// Setting transform.parent adds the object to the parent's children, which
		// GetComponentsInChildren and FindChild walk.
		go.transform.parent = parent.transform;
		return go;
	}
}
