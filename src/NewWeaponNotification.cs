using UnityEngine;

/// <summary>
/// Notice of a weapon just unlocked, shown by GameEntry on arrival.
/// </summary>
public class NewWeaponNotification : MonoBehaviour
{
	public GameEntry gameEntry;
	public UILabel nameLabel;
	public UISprite weaponSprite;

	public void setWeaponInfo(UserWeapon weapon)
	{
		nameLabel.text = weapon.showName;
		weaponSprite.spriteName = weapon.name;
	}

	public void OnClose()
	{
		gameObject.SetActive(false);
	}
}
