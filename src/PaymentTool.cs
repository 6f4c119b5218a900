using UnityEngine;
using System;

/// <summary>
/// Store purchase, the payment twin of AdTool. The answer comes later through AdPayCallback.handleResult.
/// </summary>
public sealed class PaymentTool
{
	// The level and num arguments are not used here.
	public static void PurchaseProduct(string sku, int level, int num, Action<string> sucessCallback, Action failCallback)
	{
		Debug.Log("+++PurchaseProduct: " + sku);
		AdPayCallback.Instance.SetCallback(sucessCallback, failCallback);
		AdMangager.Instance.CreateLoading();
		SwiftSDK.Pay(sku);
	}
}
