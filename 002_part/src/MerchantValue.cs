using UnityEngine;

/// <summary>
/// The coin value a merchant panel gave this item: its purchase price in the shop, its full price
/// before the sell reduction in the hero's list.
/// </summary>
public class MerchantValue : MonoBehaviour
{
	public int coins;
}
