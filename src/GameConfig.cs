/*
 * Holds one flag, isActiveRecharge, which the scene builder sets from game data through Apply.
 */
using UnityEngine;

public class GameConfig : ManualSingletonMono<GameConfig>
{
    public bool isActiveRecharge;
}
