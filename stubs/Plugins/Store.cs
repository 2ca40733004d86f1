// Stand-in for the app store's billing (Unity IAP): nothing is charged; it pays only when a test sets TestPays.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum PurchaseFailureReason
	{
		PaymentDeclined,
	}

	public static class StoreService
	{
		// only a test sets this; the player never does
		public static bool TestPays = false;

		// products paid for, which a restore gives back
		static List<string> s_Owned = new List<string>();

		// a new player starts with a store that holds no payments
		static StoreService()
		{
			EngineLoop.OnReset += () => s_Owned.Clear();
		}

		// null when paid
		public static PurchaseFailureReason? Purchase(string _productId)
		{
			if (!TestPays)
			{
				EngineLoop.Out.WriteLine("Store: purchase {0}: unpaid", _productId);
				return PurchaseFailureReason.PaymentDeclined;
			}
			EngineLoop.Out.WriteLine("Store: purchase {0}: paid", _productId);
			if (!s_Owned.Contains(_productId))
				s_Owned.Add(_productId);
			return null;
		}

		// calls _restored for each product paid for before; false when nothing could be restored
		public static bool RestoreTransactions(Action<string> _restored)
		{
			if (!TestPays)
			{
				EngineLoop.Out.WriteLine("Store: restore: failed, nothing restored");
				return false;
			}
			EngineLoop.Out.WriteLine("Store: restore: {0}", s_Owned.Count == 0 ? "nothing to restore" : string.Join(", ", s_Owned));
			foreach (string id in s_Owned)
				_restored(id);
			return true;
		}
	}
}
