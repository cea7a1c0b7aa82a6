/*
 * Pooled coin popup that, each time it is enabled, starts a coroutine that returns it to the coin
 * factory's pool 1.2 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinItem : MonoBehaviour
{
    public ParticleSystem effCoin;
    public TextMesh coinTxt;
    public bool isUsed;

    void OnEnable()
    {
        StartCoroutine(DelayDestroy());
    }

    IEnumerator DelayDestroy()
    {
        yield return new WaitForSeconds(1.2f);
        FactoryController.Instance.coinFactory.DespawnEnemy(gameObject);    
    }
}
