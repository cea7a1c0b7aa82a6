/*
 * Holds seven independent Factory pools, one for each kind of spawned object. The scene builder
 * fills each prefabs array, and other code spawns through Instance, as PlayerController does for
 * bullets.
 */
using UnityEngine;

public class FactoryController : ManualSingletonMono<FactoryController>
{
    public Factory enemyFactory = new Factory();
    public Factory bossFactory = new Factory();
    public Factory coinFactory = new Factory();
    public Factory fairyFactory = new Factory();
    public Factory bulletFactory = new Factory();
    public Factory bossBulletFactory = new Factory();
    public Factory gridFactory = new Factory();

    // The pools fill on demand; nothing is made ahead.
    public void Initilization()
    {
    }
}
