/*
 * Asks the store to buy one of four donation products. Each public method passes its fixed product
 * ID, with this object as listener, and a failed purchase is only logged.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace CompleteProject
{
	// 捐款：向商店要求四個捐款商品
	public class Purchaser : MonoBehaviour, IStoreListener
	{
		/// <summary>
		/// These IDs are static but not readonly, so they can be reassigned at run time.
		/// </summary>
		public static string kProductID_HKD8 = "donation_hkd8";
		public static string kProductID_HKD28 = "donation_hkd28";
		public static string kProductID_HKD100 = "donation_hkd100";
		public static string kProductID_HKD888 = "donation_hkd888";

		public void BuyDonation_HKD8() { BuyProductID(kProductID_HKD8); }
		public void BuyDonation_HKD28() { BuyProductID(kProductID_HKD28); }
		public void BuyDonation_HKD100() { BuyProductID(kProductID_HKD100); }
		public void BuyDonation_HKD888() { BuyProductID(kProductID_HKD888); }

		void BuyProductID(string productId)
		{
			Debug.Log("Purchasing product: " + productId);
			StoreController.InitiatePurchase(productId, this);
		}

		public void OnPurchaseFailed(string productId, PurchaseFailureReason reason)
		{
			Debug.Log("OnPurchaseFailed: " + productId + ", " + reason);
		}
	}
}
