using UnityEngine;

/// <summary>
/// Shows an item's stock count and icon and sends clicks to the manager.
/// </summary>
public class SnipUIItemCell : MonoBehaviour {

	public WeaponConfiguration.ShopItem item;
	
	public UILabel numLabel;
	public UISprite itemSprite;
	public SnipUIManager manager;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void updateData()
	{
		// Count is shown with a trailing asterisk.
		numLabel.text = GameSetting.GetInstance().getPackItemNum(item.id).ToString() + "*";
		itemSprite.spriteName = item.altasName;
	}
	
	public void OnItemClick()
	{
		manager.OnUserItem(item);
	}
}
