using UnityEngine;

/// <summary>
/// In-mission prompt for an item (or the weapon's ammo) that ran out: shows it with its price,
/// buys one when the wallet covers it, else shows the shortage. Closing resumes the game through
/// _iPauseCallback.
/// </summary>
public class NewNoItemInGame : MonoBehaviour
{
	public IPauseCallback _iPauseCallback;
	public UILabel nameLabel;
	public UILabel priceLabel;
	public UISprite itemSprite;
	public GameObject shortageObject;
	itemType type;
	UserWeapon weapon;
	WeaponConfiguration.ShopItem item;

	public void SetItemType(itemType type, UserWeapon weapon, WeaponConfiguration.ShopItem item)
	{
		this.type = type;
		this.weapon = weapon;
		this.item = item;
		shortageObject.SetActive(false);
		if(type == itemType.bullet)
		{
			nameLabel.text = weapon.showName;
			itemSprite.spriteName = weapon.name;
			priceLabel.text = weapon.buyAmmoResource().cash.ToString();
		}else
		{
			// A cash price wins; otherwise the gold price.
			nameLabel.text = item.name;
			itemSprite.spriteName = item.altasName;
			priceLabel.text = (item.resource.cash > 0 ? item.resource.cash : item.resource.gold).ToString();
		}
	}

	public void OnBuy()
	{
		GameSetting setting = GameSetting.GetInstance();
		bool bought = type == itemType.bullet ? setting.buyAmmo(weapon) : setting.buyItem(item);
		if(bought)
		{
			// The HUD's counts and ammo show the purchase.
			SnipUIManager ui = FindObjectOfType<SnipUIManager>();
			ui.updateData();
			ui.playerPropsManager.updateWeaponAmmo();
			OnClose();
		}else
		{
			shortageObject.SetActive(true);
		}
	}

	public void OnClose()
	{
		_iPauseCallback.OnContinue();
		Destroy(gameObject);
	}
}
