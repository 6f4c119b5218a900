// Stand-in for the SwiftSDK / Adunion ad and billing services: start-up is recorded, ads show nothing, purchases are answered unpaid.
using UnityEngine;

public class SwiftSDK
{
	public static bool initialized;

	// Only a test sets this: purchases are then answered paid.
	public static bool answerPaidForTests;

	public static void initSdk()
	{
		initialized = true;
		Debug.Log("SwiftSDK initSdk");
	}

	// Logs the request and shows nothing; a video's reward comes only from the device's AdVedioCallBack.handleResult("1").
	public static void ShowAd(int position)
	{
		Debug.Log("SwiftSDK ShowAd " + position);
	}

	// Answers at once through AdPayCallback.handleResult: "0_" + sku (unpaid), or "1_" + sku when answerPaidForTests.
	public static void Pay(string sku)
	{
		string result = (answerPaidForTests ? "1_" : "0_") + sku;
		Debug.Log("SwiftSDK Pay " + sku + " -> " + result);
		foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
			if (b.GetType().Name == "AdPayCallback")
			{
				b.gameObject.SendMessage("handleResult", result);
				return;
			}
	}
}

public class Adunion4Unity
{
	static Adunion4Unity instance;

	public static Adunion4Unity Instance { get { return instance ?? (instance = new Adunion4Unity()); } }

	public bool initialized;

	public void AdandPayInit()
	{
		initialized = true;
		Debug.Log("Adunion4Unity AdandPayInit");
	}
}
