/*
 * Shows a map-change screen with a random fairy and the background of the next stage, then runs an
 * animated label and a fill bar that speeds up halfway. Both run as coroutines started in
 * OnCustomShow. The label loop never exits on its own and stops when HidePopup deactivates the
 * popup's GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadMapPopup : PopupBase
{
	public Text txtLoading;
	public Image imgCircle;
	public Image imgBg;
	public Image imgFairy;
	public Image imgValue;
	string text;
	int fairyIndex;
	int numStage;

	public override void OnCustomShow(object[] instantiateData)
	{
		base.OnCustomShow(instantiateData);
		// The same random index picks from listFairyInGame and listFairyCircle, so listFairyCircle
		// must be at least as long as listFairyInGame.
		fairyIndex = Random.Range(0, SpriteManager.Instance.listFairyInGame.Count);
		imgFairy.sprite = SpriteManager.Instance.listFairyInGame[fairyIndex];
		imgCircle.sprite = SpriteManager.Instance.listFairyCircle[fairyIndex];
		numStage = FishManager.Instance.numStage + 1;
		// Wraps to the first background after the last one: with 5 backgrounds and numStage 4, the
		// value 5 becomes 0.
		if(numStage == FishManager.Instance.backGround.Length)
		{
			numStage = 0;
		}
		imgBg.sprite = SpriteManager.Instance.listBg[numStage];
        StartCoroutine(LoadingText());
        StartCoroutine(LoadSlide());
	}

    public override void OnCustomHide()
    {
        base.OnCustomHide();
		StopCoroutine(LoadingText());
		StopCoroutine(LoadSlide());
    }

    private IEnumerator LoadingText()
    {
        while (true)
        {
            text = "Đang chuyển map";
            txtLoading.text = text;
            yield return new WaitForSeconds(1f);
            text += ".";
            txtLoading.text = text;
            yield return new WaitForSeconds(1f);
            text += ".";
            txtLoading.text = text;
            yield return new WaitForSeconds(1f);
            text += ".";
            txtLoading.text = text;
            yield return new WaitForSeconds(1f);
        }
    }

    private IEnumerator LoadSlide()
    {
		imgValue.fillAmount = 0;
		float amount = 0.01f;
        while(imgValue.fillAmount < 1)
        {
            imgValue.fillAmount += amount;
            // Adds 0.01 every 0.08 s until the bar is half full (about 50 steps, 4 s), then 0.02
            // per step (about 25 steps, 2 s more).
            yield return new WaitForSeconds(0.08f);
			if(imgValue.fillAmount >= 0.5f)
			{
				amount = 0.02f;
			}
        }
        yield return null;
    }
}
