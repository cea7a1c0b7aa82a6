/*
 * Spawns bosses through the boss factory at the placeBoss anchor and keeps the last one in obj.
 * SummonBoss takes an explicit id and clears bossAppearing, while CallBoss respawns the boss
 * indexed by currentBoss and leaves that flag alone.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossManager : ManualSingletonMono<BossManager>
{
    public Transform player;
    [Header("List Boss")]
    public GameObject[] listBoss;

    [Header("List of Bullet Boss")]
    public GameObject[] bulletBoss;

    [Header("Place Boss Apper")]
    public GameObject placeBoss;

    [Header("Time Wait for AppearBoss")]
    public float timeWait;

    [Header("Setup ListOfBoss")]
    public int[] healthyOfBoss;
    public int[] gold;
    public float[] speedBullet;
    public int currentBoss;
    public float currentHealBoss;

    [HideInInspector] public bool bossAppearing;
    [HideInInspector] public bool isAppear;
    private GameObject obj;
    private BossView script;

    public void CallBoss()
    {
        RespawnBoss();
    }

    public void SummonBoss(int id)
    {
        obj = FactoryController.Instance.bossFactory.SpawnEnemy(id, placeBoss.transform);
        bossAppearing = false;
    }

    private void RespawnBoss()
    {
        // currentBoss is passed to the factory as the id, so it must be set before CallBoss.
        obj = FactoryController.Instance.bossFactory.SpawnEnemy(currentBoss, placeBoss.transform);
    }
}
