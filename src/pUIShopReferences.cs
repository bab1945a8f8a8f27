using UnityEngine;

/// <summary>
/// References to the shop kit's parts, set in the scene
/// </summary>
public class pUIShopReferences : MonoBehaviour
{
	//Banners
	public GameObject banner;
	public GameObject banner20;
	public GameObject banner40;
	//Panels
	public GameObject scrollDetector;
	public GameObject offerWallUI;
	public GameObject scrollUI;
	public GameObject iBundle;
	public GameObject countsGroup;
	//Scroll bounds
	public GameObject topLeftBound;
	public GameObject bottomRightBound;
	public GameObject backBtn;
	public GameObject camera;
	public GameObject jungleHeaderFooterParent;
	public GameObject oceanHeaderFooterParent;
	//Cells with pShopTabRef
	public GameObject[] coinCells;
	public GameObject[] dollarCells;
	public GameObject[] spinTokenCells;
	public GameObject[] potionCells;
	public GameObject[] goldBarCells;
	//In the order of ShopCameraSnapTabs
	public GameObject[] tabTitles;
	//Labels
	public UILabel title;
	public UILabel lblBucks;
	public UILabel lblCoins;
	public UILabel lblTokens;
	public UILabel lblPotion;
	public UILabel lblGoldBars;
	//Bundle offer
	public UILabel iBundleItemLbl2;
	public UILabel iBundleItemLbl3;
	public UISprite glow_right;
	public UISprite iBundleItemImg2;
	public UISprite iBundleItemImg3;
	public UIDraggablePanel dragComp;
}
