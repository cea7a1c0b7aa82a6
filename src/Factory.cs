using System.Collections.Generic;
using UnityEngine;

// A pool of copies of its prefabs: a spawn takes an inactive copy of prefab id (or makes one),
// places it at the given transform and activates it; a despawn deactivates it.
[System.Serializable]
public class Factory
{
    public GameObject[] prefabs;

    private Dictionary<int, List<GameObject>> pool = new Dictionary<int, List<GameObject>>();

    public GameObject SpawnEnemy(int id, Transform at)
    {
        if (!pool.ContainsKey(id))
        {
            pool[id] = new List<GameObject>();
        }
        GameObject obj = pool[id].Find(x => x != null && !x.activeSelf);
        if (obj == null)
        {
            obj = Object.Instantiate(prefabs[id], at.position, at.rotation);
            pool[id].Add(obj);
            return obj;
        }
        Rigidbody2D rb = obj.GetComponent<Rigidbody2D>();
        if (rb != null)
        {
            rb.velocity = Vector2.zero;
        }
        obj.transform.position = at.position;
        obj.transform.rotation = at.rotation;
        obj.SetActive(true);
        return obj;
    }

    public void DespawnEnemy(GameObject obj)
    {
        obj.SetActive(false);
    }

    public GameObject SpawnBullet(int id, Transform at)
    {
        return SpawnEnemy(id, at);
    }

    public void DespawnBullet(GameObject obj)
    {
        obj.SetActive(false);
    }

    public GameObject SpawnGrid(int id, Transform at)
    {
        return SpawnEnemy(id, at);
    }
}
