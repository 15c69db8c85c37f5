/*
 * Stand-ins for the device plug-ins: the local notification scheduler, and the store behind the
 * donations, which always answers that the purchase failed, unpaid. Neither is the plug-in's code.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Keeps the schedule of local notifications and prints each change.</summary>
public static class LocalNotification
{
	public static readonly Dictionary<int, string> Scheduled = new Dictionary<int, string>();

	public static void SendNotification(int id, long delayMs, string title, string message, Color32 bgColor,
		bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "")
	{
		TimeSpan delay = TimeSpan.FromMilliseconds(delayMs);
		Scheduled[id] = title + ": " + message + " @ " + DateTime.Now.Add(delay).ToString("yyyy-MM-dd HH:mm");
		Console.WriteLine("[notification] " + id + " in " + delay + ": " + title);
	}

	public static void CancelNotification(int id)
	{
		if (Scheduled.Remove(id)) Console.WriteLine("[notification] " + id + " cancelled");
	}
}

namespace UnityEngine.Purchasing
{
	public enum PurchaseFailureReason { PaymentDeclined }

	public interface IStoreListener
	{
		void OnPurchaseFailed(string productId, PurchaseFailureReason reason);
	}

	/// <summary>The store: no purchase is ever paid.</summary>
	public static class StoreController
	{
		public static void InitiatePurchase(string productId, IStoreListener listener)
		{
			Console.WriteLine("[store] " + productId + ": unpaid");
			listener.OnPurchaseFailed(productId, PurchaseFailureReason.PaymentDeclined);
		}
	}
}
