/*
 * Shows a loading screen for the boss chosen by FishManager's bossId. OnCustomShow sets the boss
 * sprite, empties the fill bar and starts two coroutines: LoadingPercent fills the bar frame by
 * frame, and ShowText cycles trailing dots on the label. Once the bar is full, ShowText closes the
 * top popup and starts the boss fight at full health.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LOADINGPopup : PopupBase
{
	public Image imgLoading;
	public Image imgBoss;
	public Text txtLoading;
	private string textLoading;

	public void ListenButtonSFX()
	{
		Unicorn.SoundManager.Instance.PlaySound(Unicorn.SoundManager.Instance.button, true, 1);
	}

	public override void OnCustomShow(object[] instantiateData)
	{
		textLoading = TextManager.instance.loadingMap;
		imgBoss.sprite = SpriteManager.Instance.listBoss[FishManager.Instance.bossId];
		imgLoading.fillAmount = 0;
		StartCoroutine(ShowText());
		StartCoroutine(LoadingPercent());
	}

	/// <summary>
	/// Fills slowly, then faster: 0.3 / 0.0005 = 600 frames, then 0.7 / 0.002 = 350 frames, about
	/// 950 frames in all, or roughly 16 s at 60 fps.
	/// </summary>
	private IEnumerator LoadingPercent()
	{
		while (imgLoading.fillAmount < 1)
		{
			if (imgLoading.fillAmount < 0.3f)
			{
				imgLoading.fillAmount += 0.0005f;
			}
			else
				imgLoading.fillAmount += 0.002f;
			yield return null;
		}
		yield return null;
	}

	private IEnumerator ShowText()
	{
		while (imgLoading.fillAmount < 1)
		{
			string text = textLoading;
			yield return new WaitForSeconds(1f);
			txtLoading.text = text;
			yield return new WaitForSeconds(1f);
			txtLoading.text = text + ".";
			yield return new WaitForSeconds(1f);
			txtLoading.text = text + "..";
			yield return new WaitForSeconds(1f);
			txtLoading.text = text + "...";
		}

		// The fill is checked only after each four-second dot cycle, so the fight can start up to
		// four seconds after the bar fills; Image clamps fillAmount to 1, so this equality holds
		// once the loop ends.
		if (imgLoading.fillAmount == 1f)
		{
			PopupManager.Instance.HidePopup();
			BossManager.Instance.SummonBoss(FishManager.Instance.bossId);
			UIManager.Instance.healBossBar.SetActive(true);
			UIManager.Instance.LoadingHealthBossUI(BossManager.Instance.healthyOfBoss[FishManager.Instance.bossId]);
			BossManager.Instance.currentHealBoss = BossManager.Instance.healthyOfBoss[FishManager.Instance.bossId];
			UIManager.Instance.btnBossProcess.interactable = false;
			Unicorn.SoundManager.Instance.PlayMusic(Unicorn.SoundManager.Instance.bgBoss, true);
		}
		yield return null;
	}
}
