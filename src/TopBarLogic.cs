using UnityEngine;
using System;

/// <summary>
/// Top bar of the map: the player's gold and cash, the loading sign and the free-gold video button.
/// </summary>
public class TopBarLogic : MonoBehaviour
{
	public UILabel goldLabel;
	public UILabel cashLabel;
	public GameObject loadingObject;

	public GameObject freeGoldBtn;
	public UILabel goldCountdownLabel;
	public UISprite goldSprite;
	public int freeGoldNum = 10;

	void Start()
	{
		updateUserInfo();
		freeGoldBtn.SetActive(AdMangager.GetGoldIsActive());
	}

	void Update()
	{
		if (!freeGoldBtn.activeSelf)
			return;
		// Grey with the seconds left while the 20 s cooldown runs, as the free-cash button.
		bool cooling = AdMangager.WatchAdGetGoldCountDown >= 0.05f;
		goldCountdownLabel.gameObject.SetActive(cooling);
		if (cooling)
			goldCountdownLabel.text = AdMangager.WatchAdGetGoldCountDown.ToString("f0");
		goldSprite.color = cooling ? Color.gray : Color.white;
	}

	public void updateUserInfo()
	{
		Resource r = GameSetting.GetInstance().playerConfiguration.resource;
		goldLabel.text = r.gold.ToString();
		cashLabel.text = r.cash.ToString();
	}

	public void showLoading()
	{
		loadingObject.SetActive(true);
	}

	// No going back while a scene is loading.
	public bool canGoBack()
	{
		return !loadingObject.activeSelf;
	}

	public void OnFreeGold()
	{
		if (AdMangager.WatchAdGetGoldCountDown >= 0.05f || !AdMangager.GetGoldIsActive())
			return;
		// Runs only as the ad callback, like GameEntry.onBee for cash.
		Action b = () =>
		{
			GameSetting.GetInstance().addGold(freeGoldNum);
			updateUserInfo();
			AdMangager.Instance.CreateToast("Get " + freeGoldNum + " gold !");
			AdMangager.UpdateGetGoldNum();
			freeGoldBtn.SetActive(AdMangager.GetGoldIsActive());
			AdMangager.Instance.StartWatchAdGetGoldCountDown();
		};
		AdTool.ShowAdAndVideo(AdTool.AdShowType.VideoAd02, 999, b);
	}
}
