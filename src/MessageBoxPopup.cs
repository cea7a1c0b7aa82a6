/*
 * Popup wrapper that unpacks show data into a title, content and an optional ButtonOption array,
 * then passes them to its MessageBoxContent child.
 */
using UnityEngine;

public class MessageBoxPopup : PopupBase
{
    [SerializeField]
    private MessageBoxContent messageBoxContent;

    protected override void OnCustomAwake()
    {
        if (messageBoxContent == null)
        {
            messageBoxContent = transform.GetChild(0).GetComponent<MessageBoxContent>();
        }
    }

    public override void OnCustomShow(object[] instantiateData)
    {
        // Expects at least title and content in instantiateData. A third entry must be a
        // ButtonOption array, which PopupManager.MessageBox always supplies, possibly empty.
        string title = instantiateData[0].ToString();
        string content = instantiateData[1].ToString();
        if (instantiateData.Length == 2)
        {
            messageBoxContent.Show(title, content);
        }
        else
        {
            ButtonOption[] buttonOptions = (ButtonOption[])instantiateData[2];
            messageBoxContent.Show(title, content, buttonOptions);
        }
    }

    public override void OnCustomHide()
    {
    }

    public void PressExit()
    {
        PopupManager.Instance.HidePopup();
    }
}
