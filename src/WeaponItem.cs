/*
 * Serializable data for one weapon: unlock state, collect type and gold per shot. Power and speed
 * each have a current value, progress toward a maximum, a per-upgrade increase and upgrade prices.
 * The record also holds prices in gold, diamonds and cracks.
 */
using UnityEngine;

[System.Serializable]
public class WeaponItem
{
    public int itemID;
    public string name;
    public bool unlockState;
    public int collectType;

    public int goldPerShoot;

    public float powerValue;
    public float powerUpgradeProcess;
    /// <summary>
    /// Max for powerUpgradeProcess; the speed group pairs speedUpgradeProcess with
    /// maxSpeedUpgradeProcess the same way.
    /// </summary>
    public float maxPowerUpgradeProcess;
    public float powerIncreasePerUpgrade;
    public int goldUpgradePower;
    public int diamondUpgradePower;
    /// <summary>
    /// Settable only through serialized data or direct assignment, since the constructor has no
    /// parameter for it; the same holds for crackUpgradeSpeed.
    /// </summary>
    public int crackUpgradePower;

    public float speedValue;
    public float speedUpgradeProcess;
    public float maxSpeedUpgradeProcess;
    public float speedIncreasePerUpgrade;
    public int goldUpgradeSpeed;
    public int diamondUpgradeSpeed;
    public int crackUpgradeSpeed;

    public int goldValue;
    public int diamondValue;
    public int crackValue;

    /// <summary>
    /// Copies each argument into the field of the same name in the order listed. Both crack upgrade
    /// prices are left at zero.
    /// </summary>
    public WeaponItem(int itemID, string name, bool unlockState, int collectType, int goldPerShoot, float powerValue, float powerUpgradeProcess, float maxPowerUpgradeProcess, float powerIncreasePerUpgrade, int goldUpgradePower, int diamondUpgradePower, float speedValue, float speedUpgradeProcess, float maxSpeedUpgradeProcess, float speedIncreasePerUpgrade, int goldUpgradeSpeed, int diamondUpgradeSpeed,int goldValue,int diamondValue ,int crackValue)
    {
        this.itemID = itemID;
        this.name = name;
        this.unlockState = unlockState;
        this.collectType = collectType;
        this.goldPerShoot = goldPerShoot;
        this.powerValue = powerValue;
        this.powerUpgradeProcess = powerUpgradeProcess;
        this.maxPowerUpgradeProcess = maxPowerUpgradeProcess;
        this.powerIncreasePerUpgrade = powerIncreasePerUpgrade;
        this.goldUpgradePower = goldUpgradePower;
        this.diamondUpgradePower = diamondUpgradePower;
        this.speedValue = speedValue;
        this.speedUpgradeProcess = speedUpgradeProcess;
        this.maxSpeedUpgradeProcess = maxSpeedUpgradeProcess;
        this.speedIncreasePerUpgrade = speedIncreasePerUpgrade;
        this.goldUpgradeSpeed = goldUpgradeSpeed;
        this.diamondUpgradeSpeed = diamondUpgradeSpeed;
        this.goldValue = goldValue;
        this.diamondValue = diamondValue;
        this.crackValue = crackValue;
    }
}
