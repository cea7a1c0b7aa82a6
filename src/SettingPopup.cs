/*
 * Settings popup that pauses the game while open and switches the language between two values from
 * a dropdown. It previews sound-effect volume live through AudioListener and stores it in
 * SoundManager on hide. The on/off icon pair shows whether the volume is above zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPopup : PopupBase
{
	[SerializeField]
	private Dropdown dropDownBtn;
	[SerializeField]
	private Slider soundFxSlider;
	[SerializeField]
	private GameObject soundOn;
	[SerializeField]
	private GameObject soundOff;

	[SerializeField]
	private Slider musicSlider;
	[SerializeField]
	private GameObject musicOn;
	[SerializeField]
	private GameObject musicOff;
	[SerializeField]
	private Text txtTitle;
	[SerializeField]
	private Text txtLanguage;

	/// <summary>
	/// Loads the saved volume each time the object is enabled, so a reused instance shows the
	/// current value.
	/// </summary>
	private void OnEnable() 
	{
		soundFxSlider.value = Unicorn.SoundManager.Instance.VolumeSound;
		CheckActiveIconSound(soundFxSlider.value);
	}

	void CheckActiveIconSound(float value)
	{
		if (value > 0)
		{
			soundOn.SetActive(true);
			soundOff.SetActive(false);
		}
		else
		{
			soundOn.SetActive(false);
			soundOff.SetActive(true);
		}
	}

	public void PressCancel()
	{
		Unicorn.SoundManager.Instance.PlaySound(Unicorn.SoundManager.Instance.button, true, 1f);
		UIManager.Instance.isPaused = false;
		PopupManager.Instance.HidePopup();
	}

	public void SoundFXChanged()
	{
		// Changes are heard at once but are saved to VolumeSound only in OnCustomHide.
		AudioListener.volume = soundFxSlider.value;
		CheckActiveIconSound(soundFxSlider.value);
	}

	public override void OnCustomHide()
	{
		Unicorn.SoundManager.Instance.VolumeSound = soundFxSlider.value;
		UIManager.Instance.isPaused = false;
	}

	public override void OnCustomShow(object[] instantiateData)
	{
		SettingLanguage();
		UIManager.Instance.isPaused = true;
		soundFxSlider.value = Unicorn.SoundManager.Instance.VolumeSound;
		CheckActiveIconSound(soundFxSlider.value);
	}

	public void CheckDropDown()
	{
		// Index 0 selects Vietnamese; any other index selects English.
		if(dropDownBtn.value == 0)
		{
			LanguageManager.instance.language = LANGUAGE.VIETNAMESE;
		}
		else
		{
			LanguageManager.instance.language = LANGUAGE.ENGLISH;
		}
		LanguageManager.instance.CheckLanguage();
		// Labels are re-read from TextManager only after CheckLanguage has run for the new
		// language.
		SettingLanguage();
	}

	private void SettingLanguage()
	{
		txtTitle.text = TextManager.instance.settingTitle;
		txtLanguage.text = TextManager.instance.settingLanguage;
	}
}
