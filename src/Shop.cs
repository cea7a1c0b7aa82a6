/*
 * Wrapper classes hold shop weapon and fairy lists as serializable fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ListWeaponData
{
    public List<WeaponItem> listWeaponItem;
}

[Serializable]
public class ListFairyData
{
    public List<FairyItem> listFairyItem;
}
