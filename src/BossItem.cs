/*
 * Serializable pairing of a boss type with its summon button object, set in the Inspector or the
 * constructor and exposed only through read-only properties.
 */
using UnityEngine;
using Unicorn;

[System.Serializable]
public struct BossItem
{
    [SerializeField]
    private BossType bossType;

    [SerializeField]
    private GameObject summonButton;

    public BossItem(BossType bossType, GameObject summonButton)
    {
        this.bossType = bossType;
        this.summonButton = summonButton;
    }

    public BossType BossType
    {
        get
        {
            return bossType;
        }
    }

    public GameObject SummonButton
    {
        get
        {
            return summonButton;
        }
    }
}
