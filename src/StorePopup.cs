/*
 * A store popup that, on show, adds one WeaponItemController under content for each weapon in
 * FishManager's listWeapon. On hide it destroys every child of content, so each opening rebuilds
 * the list from scratch.
 */
using UnityEngine;

public class StorePopup : PopupBase
{
    public WeaponItemController weaponItem;
    public Transform content;

    public void PressCancel()
    {
        Unicorn.SoundManager.Instance.PlaySound(Unicorn.SoundManager.Instance.button, true, 1.0f);
        PopupManager.Instance.HidePopup();
    }

    public override void OnCustomShow(object[] instantiateData)
    {
        foreach (WeaponItem weapon in FishManager.Instance.listWeapon)
        {
            Instantiate(weaponItem, content).LoadData(weapon);
        }
    }

    public override void OnCustomHide()
    {
        foreach (Transform item in content)
        {
            Destroy(item.gameObject);
        }
    }
}
