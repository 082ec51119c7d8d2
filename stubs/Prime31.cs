// Stand-in for Prime31's ad (Chartboost) and store (IAP) plug-ins: no ad network and no store behind them. The store answers unpaid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public static class Chartboost
	{
		internal static readonly HashSet<string> cached = new HashSet<string>();

		public static void init(string androidAppId, string androidAppSignature, string iosAppId, string iosAppSignature, bool option)
		{
			Debug.Log("ads: init");
		}

		public static void cacheInterstitial(string location)
		{
			cached.Add(location);
		}

		public static bool hasCachedInterstitial(string location)
		{
			return cached.Contains(location);
		}

		public static void showInterstitial(string location)
		{
			cached.Remove(location);
			Debug.Log("ads: interstitial " + location);
		}
	}

	public class IAPProduct
	{
	}

	public static class IAP
	{
		// Whether the store holds a payment for a product; it holds none. Only the tests replace it.
		internal static Func<string, bool> paid = productId => false;
		internal static readonly List<string> products = new List<string>();

		public static void init(string androidPublicKey)
		{
		}

		public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
		{
			products.AddRange(iosProductIdentifiers.Concat(androidSkus));
			// The handler runs at once with an empty list, whereas the plug-in answers later with
			// the products the store returns.
			completionHandler(new List<IAPProduct>());
		}

		public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler)
		{
			bool didSucceed = paid(productId);
			completionHandler(didSucceed, didSucceed ? null : "not paid");
		}

		public static void restoreCompletedTransactions(Action<string> completionHandler)
		{
			foreach(string productId in products.Distinct().Where(paid).ToList())
			{
				completionHandler(productId);
			}
		}
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			IEnumerable items = obj as IEnumerable;
			Debug.Log(items == null ? obj : "[" + string.Join(", ", items.Cast<object>()) + "]");
		}
	}
}
