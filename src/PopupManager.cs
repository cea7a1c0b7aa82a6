/*
 * Singleton that creates, reuses, stacks and hides popups by PopupType. Awake maps each registered
 * type to its prefab. ShowPopup takes a pooled instance or instantiates the prefab, pushes it onto
 * a stack and calls its OnCustomShow. HidePopup closes whatever is on top of the stack, so callers
 * rely on the popup they mean being the last one shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PopupManager : MonoBehaviour
{
    [SerializeField]
    private List<PopupItem> popupItems;
    [SerializeField]
    private Dictionary<PopupType, PopupBase> popupDic;
    [SerializeField]
    private Stack<PopupBase> stackPopupBase;
    /// <summary>
    /// Holds every instance created, tagged with its type; instances are kept after hiding so they
    /// can be shown again.
    /// </summary>
    [SerializeField]
    private List<PopupItem> poolPopupItem;
    private PopupBase popupBase;
    List<PopupItem> popupWasInstantiate;

    private PopupManager()
    {
    }

    public static PopupManager Instance { get; private set; }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        if (popupDic == null)
        {
            popupDic = new Dictionary<PopupType, PopupBase>();
        }
        if (stackPopupBase == null)
        {
            stackPopupBase = new Stack<PopupBase>();
        }
        if (poolPopupItem == null)
        {
            poolPopupItem = new List<PopupItem>();
        }

        // Dictionary.Add throws on a repeated key, so each PopupType may be registered only once.
        for (int i = 0; i < popupItems.Count; i++)
        {
            popupDic.Add(popupItems[i].PopupType, popupItems[i].PopupBase);
        }
    }

    public bool IsActiveSelf(PopupType popupType)
    {
        return true;
    }

    public PopupBase ShowPopup(PopupType popupType, params object[] instantiateData)
    {
        popupWasInstantiate = null;
        // Message boxes reuse only hidden instances, so a second box can open over a visible one.
        // Other types reuse any instance, even one already shown.
        if (popupType == PopupType.MessageBox)
        {
            popupWasInstantiate = poolPopupItem.FindAll(x => x.PopupType == popupType && x.PopupBase != null && !x.PopupBase.gameObject.activeSelf);
        }
        else
        {
            popupWasInstantiate = poolPopupItem.FindAll(x => x.PopupType == popupType && x.PopupBase != null);
        }

        Debug.Log(popupWasInstantiate.Count + "____" + popupType);
        if (popupWasInstantiate.Count != 0)
        {
            popupBase = popupWasInstantiate[0].PopupBase;
            popupBase.gameObject.SetActive(true);
        }
        else
        {
            if (!popupDic.ContainsKey(popupType))
            {
                CustomDebug.LogError(popupType + " not exists!");
                return null;
            }
            PopupBase popupBaseTemp = popupDic[popupType];
            if (popupBaseTemp == null)
            {
                CustomDebug.LogError(popupType + " not a GameObject!");
                return null;
            }

            // Created under the manager's parent, not under the manager itself.
            popupBase = Instantiate(popupBaseTemp, transform.parent);
            if (popupBase == null)
            {
                CustomDebug.LogError(popupType + " instantiate is null!");
            }

            PopupItem popupItem = new PopupItem(popupType, popupBase);
            poolPopupItem.Add(popupItem);
        }

        if (popupBase == null)
        {
            CustomDebug.LogError("popupBase is null");
            return null;
        }
        // Showing a popup that is still on the stack refreshes it without pushing it twice, so a
        // single HidePopup still closes it.
        if (!stackPopupBase.Contains(popupBase))
        {
            stackPopupBase.Push(popupBase);
        }
        popupBase.OnCustomShow(instantiateData);
        // Moved to the last sibling so it draws above the other popups.
        popupBase.transform.SetAsLastSibling();

        return popupBase;
    }

    /// <summary>
    /// Packs title, text and options into the three-entry data that MessageBoxPopup expects; with
    /// no options, the third entry is an empty array.
    /// </summary>
    public void MessageBox(string messageName, string messageContext, params ButtonOption[] buttonOptions)
    {
        ShowPopup(PopupType.MessageBox, messageName, messageContext, buttonOptions);
    }

    public void HidePopup()
    {
        if (stackPopupBase.Count == 0)
        {
            CustomDebug.LogError("QueuePopupBase does have not element!");
            return;
        }

        // Popping first means a null entry is still removed, which lets HideAllPopup finish.
        PopupBase lastPopupBase = stackPopupBase.Pop();

        if (lastPopupBase == null)
        {
            CustomDebug.LogError("Last popup is null!");
            return;
        }
        lastPopupBase.OnCustomHide();
        lastPopupBase.gameObject.SetActive(false);
    }

    public void HideAllPopup()
    {
        while (stackPopupBase.Count != 0)
        {
            HidePopup();
        }
    }
}
