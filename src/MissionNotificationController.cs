/*
 * ShowNotification starts at the first word, and Update moves on once nextTime passes. After the
 * last word, showWord clears words and hides the banner, which stops Update. An empty array hides
 * it at once.
 */
using UnityEngine;

/// <summary>
/// Mission banner: shows the words one after another, wordTime each, then hides.
/// </summary>
public class MissionNotificationController : MonoBehaviour
{
	public GameObject notificationObject;
	public UILabel wordLabel;
	public float wordTime = 2f;
	string[] words;
	int index;
	float nextTime;

	void Start()
	{
		// Stays visible if ShowNotification ran before Start.
		if(words == null)
		{
			notificationObject.SetActive(false);
		}
	}

	void Update()
	{
		if(words != null && Time.time >= nextTime)
		{
			index ++;
			showWord();
		}
	}

	public void ShowNotification(string[] words)
	{
		this.words = words;
		index = 0;
		showWord();
	}

	void showWord()
	{
		if(index < words.Length)
		{
			wordLabel.text = words[index];
			notificationObject.SetActive(true);
			nextTime = Time.time + wordTime;
		}else
		{
			words = null;
			notificationObject.SetActive(false);
		}
	}
}
