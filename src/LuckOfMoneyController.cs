using UnityEngine;

/// <summary>
/// "Not enough money" window: shows how much gold or cash is short of resource; the bank button
/// asks pushNotificationObject to open the bank on that currency.
/// </summary>
public class LuckOfMoneyController : MonoBehaviour
{
	public GameObject pushNotificationObject;
	public Resource resource;
	public UISprite priceSprite;
	public UILabel shortLabel;

	bool isCash;

	public void updateData()
	{
		Resource have = GameSetting.GetInstance().playerConfiguration.resource;
		isCash = resource.cash > have.cash;
		priceSprite.spriteName = isCash ? "cash" : "gold";
		shortLabel.text = (isCash ? resource.cash - have.cash : resource.gold - have.gold).ToString();
	}

	public void OnBank()
	{
		pushNotificationObject.SendMessage(isCash ? "OnPushToBankLuckOfMoneyCash" : "OnPushToBankLuckOfMoney");
		Destroy(gameObject);
	}

	public void OnClose()
	{
		Destroy(gameObject);
	}
}
