/*
 * Receives platform and payment callbacks, credits purchases and gift currency through the
 * GameSetting singleton, and relays the events to scene objects found by name. Most handlers are
 * private, so they are reached through Unity message-by-name calls. Most relays to PanelLogic and
 * ShopManagerLogic are skipped when that object isn't in the scene.
 */
using System;
using UnityEngine;

public class SomeCallBacks : MonoBehaviour
{
	/// <summary>
	/// The first instance to wake keeps the slot, and later ones don't replace it.
	/// </summary>
	public static SomeCallBacks instance;

	public bool lastMusicV = true;

	private void Awake()
	{
		if (SomeCallBacks.instance == null)
		{
			SomeCallBacks.instance = this;
		}
		this.AddVirtualCash();
	}

	private void PaidSuccess()
	{
		this.CheckPayItems();
	}

	private void AddVirtualCash()
	{
		this.CheckVirualCash();
	}

	private void AddGiftGold(string gold)
	{
		// int.Parse throws FormatException on non-numeric text, before any credit or refresh
		// happens.
		GameSetting.GetInstance().addCash(int.Parse(gold));
		GameObject panelLogic = GameObject.Find("PanelLogic");
		if (panelLogic != null)
		{
			panelLogic.SendMessage("updateTopBar");
		}
	}

	private void AddGiftGem(string gem)
	{
		GameSetting.GetInstance().addGold(int.Parse(gem));
		GameObject panelLogic = GameObject.Find("PanelLogic");
		if (panelLogic != null)
		{
			panelLogic.SendMessage("updateTopBar");
		}
	}

	private void OnApplicationFocus(bool focus)
	{
		if (focus)
		{
			this.CheckPayItems();
			this.AddVirtualCash();
		}
	}

	/// <summary>
	/// Public entry used by purchase callbacks such as SpecialOffPopupController.OnBuy; sku
	/// identifies the bought product.
	/// </summary>
	public void PayBack(string sku)
	{
		this.PaySuccess(sku);
	}

	private void PaySuccess(string sku)
	{
		Debug.Log("PaySuccess:" + sku);
		GameSetting.GetInstance().OnPaySuccess(sku);
		GameObject shopManagerLogic = GameObject.Find("ShopManagerLogic");
		if (shopManagerLogic != null)
		{
			shopManagerLogic.SendMessage("OnPaySuccess");
		}
		GameObject panelLogic = GameObject.Find("PanelLogic");
		if (panelLogic != null)
		{
			panelLogic.SendMessage("OnPaySuccess");
		}
	}

	private void CheckPayItems()
	{
		try
		{
		}
		catch (Exception ex)
		{
			Debug.Log(ex);
		}
	}

	private void CheckVirualCash()
	{
	}

	private void OnVungleAdEnd()
	{
		Debug.Log("Vungle End U3D");
		GameObject.Find("PanelLogic").SendMessage("OnVungleAdEnd");
	}

	private void disablePanelEvent()
	{
		Debug.Log("disablePanelEvent");
		// Saves the music setting before muting so enablePanelEvent can restore it; a second
		// disable before an enable would store the already-muted false.
		this.lastMusicV = GameSetting.GetInstance().playerConfiguration.isMusicOn;
		GameSetting.GetInstance().playerConfiguration.isMusicOn = false;
		GameObject panelLogic = GameObject.Find("PanelLogic");
		if (panelLogic != null)
		{
			panelLogic.SendMessage("disablePanelEvent");
		}
	}

	private void enablePanelEvent()
	{
		Debug.Log("enablePanelEvent");
		GameSetting.GetInstance().playerConfiguration.isMusicOn = this.lastMusicV;
		GameObject panelLogic = GameObject.Find("PanelLogic");
		if (panelLogic != null)
		{
			panelLogic.SendMessage("enablePanelEvent");
		}
	}
}
