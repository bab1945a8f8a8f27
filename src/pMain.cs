using UnityEngine;

/// <summary>
/// The start: loads the economy and the store, opens and closes the shop
/// </summary>
public class pMain : MonoBehaviour
{
	public GameObject shopKit;

	void Awake()
	{
		cSettingsLoader.LoadEconomy(Resources.Load("Economy") as TextAsset);
		cShop.Initialize();
	}

	public void OpenShop()
	{
		cUI.activeId = cUI.UI.shop;
		cShop.OnOpen(shopKit);
	}

	public void CloseShop()
	{
		cShop.OnClose();
		cUI.activeId = cUI.UI.mainMenu;
	}
}
