// Stand-in for the Android side of billing, not the store: Unity's player class and the billing activity,
// with the methods the billing component calls on it. It answers as Java would, with strings sent to the
// listener object by name. Nothing is paid unless a test's own call marks it paid.
namespace com.unity3d.player
{
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;

	public static class UnityPlayer
	{
		public static readonly BillingActivity currentActivity = new BillingActivity();

		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			GameObject.Find (objectName).SendMessage (methodName, message);
		}
	}

	public class BillingActivity
	{
		// Item code to price, filled by the host.
		public readonly Dictionary<string, string> prices = new Dictionary<string, string>();
		// Item codes marked paid; only a test's own call marks one.
		public readonly HashSet<string> paid = new HashSet<string>();
		private string listenerObjectName;
		private string[] itemCodes = new string[0];

		public void SetEventListenerObjectName(string name)
		{
			listenerObjectName = name;
		}

		public void Initilaize(string gameID, bool isFreeGame, bool isDebugMode, string itemCodes, bool isUseVerifySvr)
		{
			this.itemCodes = itemCodes.Split (',');
			UnityPlayer.UnitySendMessage (listenerObjectName, "onSetupFinished", "0");
		}

		public void RequestSKUPrices()
		{
			UnityPlayer.UnitySendMessage (listenerObjectName, "onRecivedSKUPrice", string.Join ("@", itemCodes.Select (code => prices[code])));
		}

		public void PurchaseItem(string itemCode)
		{
			if (!itemCodes.Contains (itemCode)) {
				// ITEM UNAVAILABLE
				UnityPlayer.UnitySendMessage (listenerObjectName, "onError", "4");
				return;
			}
			UnityPlayer.UnitySendMessage (listenerObjectName, "onPurchaseStart", itemCode);
			if (paid.Contains (itemCode))
				UnityPlayer.UnitySendMessage (listenerObjectName, "onPurchaseFinished", itemCode);
			else
				// USER CANCELED: unpaid
				UnityPlayer.UnitySendMessage (listenerObjectName, "onError", "1");
		}

		public void CheckRecoveryPurchase()
		{
			foreach (string itemCode in itemCodes.Where (paid.Contains)) {
				UnityPlayer.UnitySendMessage (listenerObjectName, "onRecoveryPurchaseStart", itemCode);
				UnityPlayer.UnitySendMessage (listenerObjectName, "onPurchaseFinished", itemCode);
			}
		}
	}
}
