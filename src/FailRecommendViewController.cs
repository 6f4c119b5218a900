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
		Resource have = setting.playerConfiguration.resource;
		// When money is short the update object shows the shortage instead.
		if (have.cash < price.cash || have.gold < price.gold)
		{
			updateGameObject.SendMessage("ShowLuckOfMoney", price);
		}
		else
		{
			setting.playerConfiguration.resource -= price;
			if (fItem.isItem)
			{
				UserPack.PackItem packItem = setting.GetPackItem(fItem.item.id);
				if (packItem == null)
					setting.addPackItem(new UserPack.PackItem(fItem.item.id, 1, 0));
				else
					packItem.num++;
			}
			else
			{
				// Not an item: the entry names a weapon, which is handed over.
				foreach (UserWeapon w in setting.weapons)
				{
					if (w.id == fItem.item.id && !w.hasWeapon())
						w.FreeBuy();
				}
			}
			setting.save();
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
