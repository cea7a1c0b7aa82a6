/*
 * Serializable fairy record with an id, name, unlock and ready flags, collect type, three currency
 * prices and details. The constructor fills only id, name, unlock state and details.
 */
using UnityEngine;

[System.Serializable]
public class FairyItem
{
    public int itemID;
    public string name;
    public bool unlockState;
    public int collectType;
    public int goldValue;
    public int diamondValue;
    public int crackValue;
    public string details;
    public bool readyStatus;

    public FairyItem(int itemID, string name, bool unlockState, string details)
    {
        this.itemID = itemID;
        this.name = name;
        this.unlockState = unlockState;
        this.details = details;
    }
}
