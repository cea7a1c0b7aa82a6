/*
 * Empty popup whose cancel action closes the top popup.
 */
using UnityEngine;

public class MinigamePopup : PopupBase
{
	private void OnEnable()
	{
	}
	public void PressCancel()
	{
		PopupManager.Instance.HidePopup();
	}

	public override void OnCustomShow(object[] instantiateData)
	{
	}
}
