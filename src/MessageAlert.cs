/*
 * A one-button alert. SetupInfo fills the texts, stores the callback and shows the alert;
 * PressButton hides it before running the callback, so the callback may reopen it with SetupInfo.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageAlert : MonoBehaviour
{
    public Text txtTitle;
    public Text txtContent;
    public Text txtBtn;

    private System.Action onClick;

    public void SetupInfo(string title, string content, string buttonText, System.Action onClick = null)
    {
        txtTitle.text = title;
        txtContent.text = content;
        txtBtn.text = buttonText;
        this.onClick = onClick;
        gameObject.SetActive(true);
    }

    public void PressButton()
    {
        gameObject.SetActive(false);
        if (onClick != null)
        {
            onClick();
        }
    }
}
