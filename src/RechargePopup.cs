/*
 * Store popup that pauses the game while open, forwards purchase buttons to Purchaser and opens
 * charging web pages. Its SMS section swaps between a main panel and two content panels. Every SMS
 * button opens the same per-user web page.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class RechargePopup : PopupBase
{
	[SerializeField]
	private Text txtTitle;
	[SerializeField]
	private Text txtTabStore1;
	[SerializeField]
	private Text txtNominalValueCard;
	[SerializeField]
	private Text txt10Left;
	[SerializeField]
	private Text txt10Right;
	[SerializeField]
	private Text txt50Left;
	[SerializeField]
	private Text txt50Right;
	[SerializeField]
	private Text txt200Left;
	[SerializeField]
	private Text txt200Right;
	[SerializeField]
	private Text txtTabStore2;
	[SerializeField]
	private Text txtNominalValueCard2;
	[SerializeField]
	private Text txt10Left2;
	[SerializeField]
	private Text txt10Right2;
	[SerializeField]
	private Text txt20Left2;
	[SerializeField]
	private Text txt20Right2;
	[SerializeField]
	private Text txt50Left2;
	[SerializeField]
	private Text txt50Right2;
	[SerializeField]
	private Text txt100Left2;
	[SerializeField]
	private Text txt100Right2;
	[SerializeField]
	private Text txt200Left2;
	[SerializeField]
	private Text txt200Right2;
	[SerializeField]
	private Text txt500Left2;
	[SerializeField]
	private Text txt500Right2;
	[SerializeField]
	private Text txtBtn;
	[SerializeField]
	private Text txtBtn1;
	[SerializeField]
	private Text txtBtn2;
	[SerializeField]
	private Text txtBtn3;
	[SerializeField]
	private Text txtBtn4;
	[SerializeField]
	private Text txtBtn5;
	[SerializeField]
	private Text txtBtn6;
	[SerializeField]
	private Text txtBtn7;
	public GameObject mainSms;
	public GameObject viettelContent;
	public GameObject mobiContent;
	public int numSMS;
	private int numCoin;
	private string phoneNumber;
	private ButtonOption btnOk;
	private ButtonOption btnCancel;

	public override void OnCustomShow(object[] instantiateData)
	{
		// isPaused is set on show and cleared on hide, so every close must go through
		// PopupManager.HidePopup for the game to resume.
		UIManager.Instance.isPaused = true;
		SetupText();
		base.OnCustomShow(instantiateData);
	}
	public override void OnCustomHide()
	{
		UIManager.Instance.isPaused = false;
		base.OnCustomHide();
	}
	private void SetupText()
	{
	}
	public void PressCancel()
	{
		ListenButtonSFX();
		PopupManager.Instance.HidePopup();
	}

	private void ListenButtonSFX()
	{
		Unicorn.SoundManager.Instance.PlaySound(Unicorn.SoundManager.Instance.button, true, 1);
	}

	public void BuyWithOneDolar()
	{
		Purchaser.instance.BuyWithOneDolar();
	}

	public void BuyWithTwoDolar()
	{
		Purchaser.instance.BuyWithTwoDolar();
	}

	public void BuyWithFourDolar()
	{
		Purchaser.instance.BuyWithFourDolar();
	}

	public void BuyWithSixDolar()
	{
		Purchaser.instance.BuyWithSixDolar();
	}

	public void OpenWebCharging()
	{
		// Calls GetTempValue on the web service before the app hands off to the browser.
		WebService.instance.GetTempValue();
		string url = "http://charging.example/login";
        Application.OpenURL(url);
	}

	/// <summary>
	/// Returns the SMS section to its main panel and hides both content panels. The press handlers
	/// below only show one panel and never hide the other.
	/// </summary>
	public void ResetSms()
	{
		mainSms.SetActive(true);
		viettelContent.SetActive(false);
		mobiContent.SetActive(false);
	}

	public void PressViettel()
	{
		mainSms.SetActive(false);
		viettelContent.SetActive(true);
	}

	public void PressMobi()
	{
		mainSms.SetActive(false);
		mobiContent.SetActive(true);
	}

	private void SendSms(string mess, string phone)
	{
		// The message is percent-encoded so spaces and symbols such as & or = cannot break the
		// body parameter.
		string uri = String.Format("sms:{0}?body={1}", phone, Uri.EscapeDataString(mess));
		Application.OpenURL(uri);
	}
	public void PressSmsViettel1()
	{
		OpenWebUser();
	}
	public void PressSmsViettel2()
	{
		OpenWebUser();
	}
	public void PressSmsMobi1()
	{
		OpenWebUser();
	}
	public void PressSmsMobi2()
	{
		OpenWebUser();
	}
	public void PressSmsMobi3()
	{
		OpenWebUser();
	}
	public void PressSmsMobi4()
	{
		OpenWebUser();
	}

	public void OpenWebUser()
	{
		// Uses the saved key_phone preference as the path and falls back to the web service
		// username. The default argument is evaluated before PlayerPrefs is read, so
		// WebService.instance.user must exist even when key_phone is saved.
		Application.OpenURL("http://charging.example/user/" + PlayerPrefs.GetString("key_phone", WebService.instance.user.username));
	}
}
