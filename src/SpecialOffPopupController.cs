/*
 * Shows one special-offer gift bag chosen by index, buys it through PaymentTool and then closes
 * itself.
 */
using System;
using UnityEngine;

public class SpecialOffPopupController : MonoBehaviour
{
	public UISprite sprite;

	public UISprite weaponSprite;

	public UILabel timeLabel;

	public GameEntry gameEntry;

	private WeaponConfiguration.Payment payment;

	private int index;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void updateData(int id)
	{
		this.index = id;
		// Out-of-range ids log an error and leave payment null, so OnBuy then skips the purchase.
		if (id < GameSetting.GetInstance().weaponConfiguration.specialOffPayments.Length)
		{
			this.payment = GameSetting.GetInstance().weaponConfiguration.specialOffPayments[id];
			// Only ids 0 to 3 set sprites; a higher valid id keeps its payment but leaves the
			// sprites as they were.
			switch (id)
			{
			case 0:
				this.sprite.spriteName = "2";
				this.weaponSprite.spriteName = "goldcash";
				break;
			case 1:
				this.sprite.spriteName = "1";
				this.weaponSprite.spriteName = "5";
				break;
			case 2:
				this.sprite.spriteName = "3";
				this.weaponSprite.spriteName = "10";
				break;
			case 3:
				this.sprite.spriteName = "4";
				this.weaponSprite.spriteName = "16";
				break;
			}
		}
		else
		{
			Debug.LogError("specialOffPayments index error:" + id);
		}
	}

	public void OnBuy()
	{
		if (this.payment != null)
		{
			PaymentTool.PurchaseProduct(this.payment.sku, 999, 999, delegate(string str)
			{
				// When the callback runs, the bag is flagged in PlayerPrefs under GiftBag plus its
				// index, for example GiftBag2 = 1.
				PlayerPrefs.SetInt("GiftBag" + this.index, 1);
				SomeCallBacks.instance.PayBack(str);
				this.gameEntry.UpdateBag();
			}, null);
		}
		// The popup is destroyed right after the purchase is started, not after its callback.
		this.gameEntry.topBarLogic.updateUserInfo();
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void OnClose()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
