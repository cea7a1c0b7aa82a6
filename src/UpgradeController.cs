/*
 * Fills a weapon upgrade screen once at start from the weapon selected in StoreUIManager. It sets
 * the picture, the power and speed level sliders, and the coin and diamond price labels on four
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeController : MonoBehaviour
{
    public Image gunImage;
    public Slider damage_sld;
    public Button coinDmg;
    public Button diamondDmg;
    public Slider speed_sld;
    public Button coinSpeed;
    public Button diamondSpeed;
    // Start is called before the first frame update
    void Start()
    {
        LoadData(StoreUIManager.Instance.selectedWeapon);
    }

    void LoadData(Weapon wp)
    {
        gunImage.sprite = wp.storeImage;
        // The damage bar is measured against basePower and the speed bar against baseSpeed.
        damage_sld.maxValue = wp.basePower;
        damage_sld.value = wp.powerLevel;
        speed_sld.maxValue = wp.baseSpeed;
        speed_sld.value = wp.speedLevel;
        // Each price goes into the first Text found on the button or its children.
        coinDmg.GetComponentInChildren<Text>().text = wp.upgradePowerCoin.ToString();
        diamondDmg.GetComponentInChildren<Text>().text = wp.upgradePowerDiamond.ToString();
        coinSpeed.GetComponentInChildren<Text>().text = wp.upgradeSpeedCoin.ToString();
        diamondSpeed.GetComponentInChildren<Text>().text = wp.upgradeSpeedDiamond.ToString();
    }


}
