/*
 * Serializable boss progress: each boss has a name, a state and a list of fish targets, each with
 * its own completion percentage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class ListBossProcess
{
    public List<BossProcess> listProcess;
}
[Serializable]
public class BossProcess
{
    public int id;
    public string nameOfBoss;
    public List<BossRequire> listBossRequire;
    public State stateTask;
}
[Serializable]
public class BossRequire
{
    public int id;
    public int requirementFish;
    public int percentDone;
}
