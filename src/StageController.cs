/*
 * Serializable records listing, for each stage id, fish ids with their counts.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
[Serializable]
public class ListStage
{
    public int idStage;
    public List<Fish> fishList;
}
[Serializable]
public class Fish
{
    public int idFish;
    public int amountFish;
}
