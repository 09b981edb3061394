// Stand-in for the StoreKit billing plugin (StoreKitManager, StoreKitBinding, StoreKitProduct): every purchase is answered unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class StoreKitProduct
{
}

public class StoreKitBinding
{
	internal static Queue<string> Requests = new Queue<string>();

	/// <summary>
	/// The quantity is ignored in this stub, whereas the real binding passes it on to the store;
	/// only the identifier is queued.
	/// </summary>
	public static void purchaseProduct(string productIdentifier, int quantity)
	{
		Requests.Enqueue(productIdentifier);
	}
}

public class StoreKitManager : MonoBehaviour
{
	public static event Action<string, string, int> purchaseSuccessful;
	public static event Action<string> purchaseCancelled;
	public static event Action<string> purchaseFailed;
	public static event Action<string> receiptValidationFailed;
	public static event Action<string> receiptValidationRawResponseReceived;
	public static event Action receiptValidationSuccessful;
	public static event Action<List<StoreKitProduct>> productListReceived;
	public static event Action<string> productListRequestFailed;

	void Awake()
	{
		DontDestroyOnLoad(this);
	}

	void Update()
	{
		while (StoreKitBinding.Requests.Count > 0)
		{
			string productIdentifier = StoreKitBinding.Requests.Dequeue();
			if (purchaseCancelled != null)
			{
				purchaseCancelled("no store here: " + productIdentifier + " not bought");
			}
		}
	}
}
