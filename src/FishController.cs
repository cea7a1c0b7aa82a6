/*
 * Drives one pooled fish from enable to despawn. Update swims it across the screen, away from the
 * side of the respawn place it came from, while the game is not paused; leaving the camera returns
 * it to the enemy pool. A player's bullet takes the current gun's damage off its health, and the
 * hit that takes it to 0 pays its gold with a coin item, fills the map and power bars, advances its
 * boss requirement and quests and sets DIED, which returns it to the pool.
 */
using DG.Tweening;
using Unicorn;
using UnityEngine;

public class FishController : MonoBehaviour
{
    public int idFish;
    public int[] questId;

    public float healthy;
    public float gold;

    [Header("Speed Swim")]
    public float speed;

    public FishState stateFish;
    private float fullHealthy;
    private float direction;

    private void Awake()
    {
        fullHealthy = healthy;
    }

    /// <summary>
    /// Runs every time the pooled fish is re-enabled, so it swims again at full health.
    /// </summary>
    private void OnEnable()
    {
        stateFish = FishState.SWIMING;
        healthy = fullHealthy;
        direction = transform.position.x < 0 ? 1 : -1;
    }

    private void Update()
    {
        switch (stateFish)
        {
            case FishState.SWIMING:
                if (!UIManager.Instance.isPaused)
                {
                    transform.Translate(Vector2.right * direction * speed * Time.deltaTime);
                }
                break;

            case FishState.DIED:
                FishDie();
                break;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag(Tags.BULLET) && stateFish == FishState.SWIMING)
        {
            CaculateHeathyOfFish(StoreUIManager.Instance.weaponDatabase.weaponList[FishManager.Instance.currentGun].GetTrueDamage());
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.CompareTag("MainCamera"))
        {
            FishDie();
        }
    }

    private void CaculateHeathyOfFish(float damage)
    {
        healthy -= damage;
        if (healthy <= 0)
        {
            CoinManager.Instance.AddCoins((int)gold);
            UIManager.Instance.coinTxt.text = CoinManager.Instance.Coins.ToString();
            GameObject coin = FactoryController.Instance.coinFactory.SpawnEnemy(0, transform);
            coin.GetComponent<CoinItem>().coinTxt.text = "+" + gold;
            UIManager.Instance.IncreaseMapValue(UIManager.Instance.valueMapExp);
            UIManager.Instance.IncreasePowerValue(gold);
            FishManager.Instance.UpdateBossProcess(idFish);
            FishManager.Instance.UpdateTaskStory(questId);
            FishManager.Instance.UpdateTaskDaily(questId);
            stateFish = FishState.DIED;
        }
    }

    private void FishDie()
    {
        FactoryController.Instance.enemyFactory.DespawnEnemy(gameObject);
    }
}
