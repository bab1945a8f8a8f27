/// <summary>
/// One item of the I-bundle offer and how many of it
/// </summary>
public class mBundleItems
{
	public enum ItemType
	{
		none,
		potion,
		bucks,
		spinToken,
		goldBars
	}

	public ItemType itemType = ItemType.none;
	public int value = 0;
}
