using UnityEngine;

/// <summary>
/// Recommendation after repeated failures: shows fItem with its price; buying it puts the item in the
/// pack (or hands over the weapon) and asks updateGameObject to equip it.
/// </summary>
public class FailRecommendViewController : MonoBehaviour
{
	public WeaponConfiguration.FailRecommendItem fItem;
	public GameObject updateGameObject;
	public UILabel nameLabel;
	public UILabel descriptionLabel;
	public UISprite priceSprite;
	public UILabel priceLabel;

	public void updateData()
	{
		Resource price = fItem.item.resource;
		nameLabel.text = fItem.name;
		descriptionLabel.text = fItem.description;
		priceSprite.spriteName = price.cash > 0 ? "cash" : "gold";
		priceLabel.text = (price.cash > 0 ? price.cash : price.gold).ToString();
	}

	public void OnBuy()
	{
		GameSetting setting = GameSetting.GetInstance();
		Resource price = fItem.item.resource;
		// When money is short the update object shows the shortage instead.
		if (!setting.playerConfiguration.resource.isEnough(price))
		{
			updateGameObject.SendMessage("ShowLuckOfMoney", price);
		}
		else
		{
			if (fItem.isItem)
			{
				setting.buyItem(fItem.item);
			}
			else
			{
				// Not an item: the entry names a weapon, which is handed over.
				setting.playerConfiguration.resource -= price;
				UserWeapon w = setting.weaponWithId(fItem.item.id);
				if (w != null && !w.hasWeapon())
					w.FreeBuy();
				setting.save();
			}
			updateGameObject.SendMessage("tryEquipAutomatic", fItem.item);
			updateGameObject.SendMessage("updateTopBar", SendMessageOptions.DontRequireReceiver);
		}
		Destroy(gameObject);
	}

	public void OnClose()
	{
		Destroy(gameObject);
	}
}
