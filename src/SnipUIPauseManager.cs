/*
 * Runs the pause overlay. Start loads the slider and switches from the player configuration, then
 * shows and unlocks the cursor. Each toggle writes its setting right away and forwards it through
 * iPauseCallback so the HUD applies it. OnClose saves, resumes and destroys the overlay, while
 * OnExit saves and hands exit to the callback. The creator must set iPauseCallback before any
 * handler runs.
 */
using UnityEngine;
public class SnipUIPauseManager : MonoBehaviour 
{
	public IPauseCallback iPauseCallback;
	
	public UISlider sensitivitySlider;
	public SnipUISwitcher musicSwitcher;
	public SnipUISwitcher soundSwitcher;
	public SnipUISwitcher leftAimSwitcher;

	/// <summary>
	/// Records the start in unscaled real time, unaffected by Time.timeScale; canshow turns false
	/// after 5 seconds or on any toggle.
	/// </summary>
	private float time;
	private bool canshow;
	// Use this for initialization
	void Start () 
	{
		
		sensitivitySlider.sliderValue = (float)GameSetting.GetInstance().playerConfiguration.sensitivity;
		musicSwitcher.mode = GameSetting.GetInstance().playerConfiguration.isMusicOn?SnipUISwitcher.MODE.UP:SnipUISwitcher.MODE.DOWN;
		soundSwitcher.mode = GameSetting.GetInstance().playerConfiguration.isSoundOn?SnipUISwitcher.MODE.UP:SnipUISwitcher.MODE.DOWN;
		leftAimSwitcher.mode = GameSetting.GetInstance().playerConfiguration.isLeftHandAim?SnipUISwitcher.MODE.UP:SnipUISwitcher.MODE.DOWN;
		Screen.showCursor = true;
		Screen.lockCursor = false;
		GameSetting.GetInstance().save();
	}
	void OnEnable()
	{
		time = Time.realtimeSinceStartup;
		canshow = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(canshow && (Time.realtimeSinceStartup - time) > 5.0f)
		{
			canshow = false;
		}
	}

	public void OnClose()
	{
		saveState();
		canshow = false;
		iPauseCallback.OnContinue();
		Destroy(this.gameObject);
	}
	public void OnExit()
	{
		saveState();
		GameEntry.adId = 2;
		canshow = false;
		iPauseCallback.OnExit();
	}

	void saveState()
	{
		// Each switch maps UP to on and DOWN to off, the same mapping Start uses when loading.
		GameSetting.GetInstance().playerConfiguration.sensitivity = sensitivitySlider.sliderValue;
		GameSetting.GetInstance().playerConfiguration.isMusicOn = (musicSwitcher.mode == SnipUISwitcher.MODE.UP)?true:false;
		GameSetting.GetInstance().playerConfiguration.isSoundOn = (soundSwitcher.mode == SnipUISwitcher.MODE.UP)?true:false;
		GameSetting.GetInstance().playerConfiguration.isLeftHandAim = (leftAimSwitcher.mode == SnipUISwitcher.MODE.UP)?true:false;
		GameSetting.GetInstance().save();
	}
	
	
	public void OnUpdateSensitivity(float val)
	{
		// Stores the slider's own value; the argument is only passed on to the callback.
		GameSetting.GetInstance().playerConfiguration.sensitivity = sensitivitySlider.sliderValue;
		iPauseCallback.OnUpdateSensitivity(val);
	}
	public void OnUpdateMusicState(bool isOn)
	{
		canshow = false;
		GameSetting.GetInstance().playerConfiguration.isMusicOn = (musicSwitcher.mode == SnipUISwitcher.MODE.UP)?true:false;
		iPauseCallback.OnUpdateMusicState(isOn);
	}
	public void OnUpdateSoundState(bool isOn)
	{
		canshow = false;
		GameSetting.GetInstance().playerConfiguration.isSoundOn = (soundSwitcher.mode == SnipUISwitcher.MODE.UP)?true:false;
		iPauseCallback.OnUpdateSoundState(isOn);
	}
	
	public void OnUpdateLeftHandAimState(bool isOn)
	{
		canshow = false;
		GameSetting.GetInstance().playerConfiguration.isLeftHandAim = (leftAimSwitcher.mode == SnipUISwitcher.MODE.UP)?true:false;
		iPauseCallback.OnUpdateLeftHandAimState(isOn);
	}
}
