/*
 * Serializable pair of a popup type and its popup, used by PopupManager both for registered
 * prefabs and for pooled instances.
 */
using UnityEngine;

[System.Serializable]
public struct PopupItem
{
    [SerializeField]
    private PopupType popupType;
    [SerializeField]
    private PopupBase popupBase;

    public PopupItem(PopupType popupType, PopupBase popupBase)
    {
        this.popupType = popupType;
        this.popupBase = popupBase;
    }

    public PopupType PopupType => popupType;
    public PopupBase PopupBase => popupBase;
}
