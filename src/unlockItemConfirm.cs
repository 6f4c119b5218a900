/*
 * Shows a confirmation dialog for unlocking one equip slot and closes itself on every exit path.
 * updateData must run after slot is set: it shows the slot's price and decides whether the video
 * button appears. OnConfirm tries a paid unlock through GameSetting and reports the outcome to
 * updateObject by message. OnConfirmFreeVideo unlocks the slot directly once the ad callback
 * fires.
 */
using UnityEngine;

public class UnlockItemConfirm : MonoBehaviour {


	public int index;                     //item index
	public PlayerConfiguration.EquipSlot slot;
	public UILabel descriptionLabel;
	public UISprite priceSprite;
	public UILabel priceLabel;
	public GameObject updateObject;
    public GameObject videoButton;
	// Use this for initialization
	void Start()
	{
	}

	void Update()
	{
		// Escape dismisses the dialog only after the tutorials are finished.
		if (Input.GetKeyUp(KeyCode.Escape) && GameSetting.GetInstance().isTutorialsOver)
		{
			OnClose();
		}
	}

	public void updateData()
	{
		// A cash price takes priority whenever it is above zero; otherwise the gold price is
		// shown. For example, cash 0 and gold 30 shows the gold sprite and "30", and hides the
		// video button.
		if (slot.resource.cash > 0)
		{
			priceSprite.spriteName = "cash";
			priceLabel.text = slot.resource.cash.ToString();
            videoButton.SetActive(true);
        }
        else
		{
			priceSprite.spriteName = "gold";
			priceLabel.text = slot.resource.gold.ToString();
            if (slot.resource.gold > 26)
            {
                videoButton.SetActive(false);
            }
            else
            {
                videoButton.SetActive(true);
            }
        }
		priceSprite.MakePixelPerfect();
	}

	public void OnConfirm()
	{

		if (!GameSetting.GetInstance().unlockSlot(slot))
		{
			updateObject.SendMessage("ShowLuckOfMoney",slot.resource);
		}
		else
		{

			updateObject.SendMessage("updateItemSprites", SendMessageOptions.DontRequireReceiver);
			updateObject.SendMessage("updateUnlockItemSlotForce", index, SendMessageOptions.DontRequireReceiver);
			} 
		// The dialog is destroyed whether the unlock succeeded or not.
		Destroy(this.gameObject);
	}
    public void OnConfirmFreeVideo()
    {
        AdTool.ShowAdAndVideo(AdTool.AdShowType.VideoAd04, 999, () =>
		{
			// The video path sets the slot unlocked without any payment. The same UI refresh
			// messages as a paid unlock follow.
			this.slot.unlockState = 1;
			if (this.slot==GameSetting.GetInstance().playerConfiguration.rightWeapon)
			{
				GameSetting.GetInstance().playerConfiguration.shouldShowSwitchBtnHelper = true;
			}
			this.updateObject.SendMessage("updateItemSprites", SendMessageOptions.DontRequireReceiver);
			this.updateObject.SendMessage("updateUnlockItemSlotForce", this.index, SendMessageOptions.DontRequireReceiver);
			Destroy(this.gameObject);
		}, null);
    }

	public void OnClose()
	{
		Destroy(this.gameObject);
	}

}
