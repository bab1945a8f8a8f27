/// <summary>
/// Shop tabs the panel can snap to, in the order of the tab titles
/// </summary>
public enum ShopCameraSnapTabs
{
	none = -1,
	coins,
	bucks,
	spinTokens,
	potions,
	goldBars
}
