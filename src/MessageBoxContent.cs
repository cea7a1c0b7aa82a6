/*
 * Fills a message box with a title, text and a row of buttons built from ButtonOption entries. It
 * reuses the button list and clones its first button when more are needed. Each button gets a
 * fresh click listener that runs its option's action or logs an error. With no options, it shows
 * one default button that closes the box through MessageBoxPopup.PressExit. OnEnable and OnDisable
 * keep a static count of enabled instances.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MessageBoxContent : MonoBehaviour
{
    [SerializeField]
    private string contentPositiveButton;
    [SerializeField]
    private string contentNegativeButton;
    [SerializeField]
    private MessageBoxPopup messageBoxPopup;
    [SerializeField]
    private Text titleTxt;
    [SerializeField]
    private Text contentTxt;
    [SerializeField]
    private List<Button> buttons;

    /// <summary>
    /// Falls back to the parent's MessageBoxPopup when none is assigned in the inspector.
    /// </summary>
    private void Awake()
    {
        if (messageBoxPopup == null)
        {
            messageBoxPopup = transform.parent.GetComponent<MessageBoxPopup>();
        }
    }

    public void Show(string title, string content, params ButtonOption[] buttonOptions)
    {
        titleTxt.text = title;
        contentTxt.text = content;
        // Needs at least one entry in buttons, since buttons[0] serves both as the default button
        // and as the clone template.
        if (buttonOptions == null || buttonOptions.Length == 0)
        {
            buttons[0].gameObject.SetActive(true);
            // Listeners are cleared first because boxes are shown again from the pool, and old
            // listeners would otherwise fire as well.
            buttons[0].onClick.RemoveAllListeners();
            buttons[0].onClick.AddListener(() => { messageBoxPopup.PressExit(); });
            buttons[0].image.color = Color.white;
            buttons[0].transform.GetChild(0).GetComponent<Text>().text = contentPositiveButton;
            buttons[0].transform.GetChild(0).GetComponent<Text>().color = Color.black;
            for (int i = 1; i < buttons.Count; i++)
            {
                buttons[i].gameObject.SetActive(false);
            }
            return;
        }
        // With more options than buttons, the existing buttons are filled first and buttons[0] is
        // cloned for the rest. Example: 2 buttons and 3 options fill both and clone one.
        if (buttons.Count < buttonOptions.Length)
        {
            int i = 0;
            for (i = 0; i < buttons.Count; i++)
            {
                buttons[i].gameObject.SetActive(true);
                buttons[i].image.color = buttonOptions[i].ButtonBackgroundColor;
                buttons[i].transform.GetChild(0).GetComponent<Text>().text = buttonOptions[i].ButtonName;
                buttons[i].transform.GetChild(0).GetComponent<Text>().color = buttonOptions[i].ButtonNameColor;
                // Copied into a local on each iteration so each listener calls its own option's
                // action.
                System.Action action = buttonOptions[i].ButtonOnClick;
                buttons[i].onClick.RemoveAllListeners();
                buttons[i].onClick.AddListener(() =>
                {
                    if (action != null)
                    {
                        action();
                    }
                    else
                    {
                        CustomDebug.LogError("Not found event for button");
                    }
                });
            }
            for (int j = i; j < buttonOptions.Length; j++)
            {
                // The clone is created under the same parent and is already active, because
                // buttons[0] was just activated. Adding it to buttons lets later shows reuse it
                // instead of cloning again.
                Button button = Instantiate(buttons[0], buttons[0].transform.parent);
                button.image.color = buttonOptions[j].ButtonBackgroundColor;
                button.transform.GetChild(0).GetComponent<Text>().text = buttonOptions[j].ButtonName;
                button.transform.GetChild(0).GetComponent<Text>().color = buttonOptions[j].ButtonNameColor;
                System.Action action = buttonOptions[j].ButtonOnClick;
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(() =>
                {
                    if (action != null)
                    {
                        action();
                    }
                    else
                    {
                        CustomDebug.LogError("Not found event for button");
                    }
                });
                buttons.Add(button);
            }
        }
        else
        {
            // When the options fit, the first buttonOptions.Length buttons are filled and the rest
            // are hidden; for example, 3 buttons and 1 option hides two.
            int i = 0;
            for (i = 0; i < buttonOptions.Length; i++)
            {
                buttons[i].gameObject.SetActive(true);
                buttons[i].image.color = buttonOptions[i].ButtonBackgroundColor;
                buttons[i].transform.GetChild(0).GetComponent<Text>().text = buttonOptions[i].ButtonName;
                buttons[i].transform.GetChild(0).GetComponent<Text>().color = buttonOptions[i].ButtonNameColor;
                System.Action action = buttonOptions[i].ButtonOnClick;
                buttons[i].onClick.RemoveAllListeners();
                buttons[i].onClick.AddListener(() =>
                {
                    if (action != null)
                    {
                        action();
                    }
                    else
                    {
                        CustomDebug.LogError("Not found event for button");
                    }
                });
            }
            for (int j = i; j < buttons.Count; j++)
            {
                buttons[j].gameObject.SetActive(false);
            }
        }
    }





    #region Manager resume and stop game

    /// <summary>
    /// Shared by all instances: incremented on enable and decremented on disable.
    /// </summary>
    private static int messageBoxCountWasShowing = 0;

    private void OnEnable()
    {
        messageBoxCountWasShowing++;
    }

    private void OnDisable()
    {
        messageBoxCountWasShowing--;
    }

    #endregion
}
