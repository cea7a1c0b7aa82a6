/*
 * Shows weapon details through StoreUIManager, for the weapon index passed as the first show
 * argument (a boxed int), or for FishManager's currentGun when no argument is passed. It destroys
 * itself on hide.
 */
using UnityEngine;

public class UpgradePopup : PopupBase
{
    public void PressCancel()
    {
        Unicorn.SoundManager.Instance.PlaySound(Unicorn.SoundManager.Instance.button, true, 1.0f);
        PopupManager.Instance.HidePopup();
    }

    public override void OnCustomShow(object[] instantiateData)
    {
        if (instantiateData.Length > 0)
        {
            StoreUIManager.Instance.ShowWeaponInformation((int)instantiateData[0]);
        }
        else
        {
            StoreUIManager.Instance.ShowWeaponInformation(FishManager.Instance.currentGun);
        }
    }

    public override void OnCustomHide()
    {
        Destroy(gameObject);
    }
}
