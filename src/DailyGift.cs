/*
 * Reward lists for daily and mini-game prizes share RewardGift, which pairs an item type with a
 * count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ListDailyReward
{
    public List<RewardGift> listReward;
}
[Serializable]
public class ListMiniGameReward
{
    public List<RewardGift> listReward;
}
[Serializable]
public class RewardGift
{
    public TypeItem type;
    public int numItem;
    /// <summary>
    /// Returns only numItem; type is not checked here.
    /// </summary>
    public int GetReward()
    {
        return numItem;
    }

}
