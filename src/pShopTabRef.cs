using UnityEngine;

/// <summary>
/// A shop cell and its price
/// </summary>
public class pShopTabRef : MonoBehaviour
{
	public float fullPrice;
	public UILabel lblPrice;

	/// <summary>
	/// Shows the full price less the sale factor when shouldShow, the full price otherwise.
	/// </summary>
	public void UpdateCell(float factor, bool shouldShow)
	{
		float price = shouldShow ? fullPrice * (1f - factor) : fullPrice;
		lblPrice.text = price.ToString("0.00");
	}
}
