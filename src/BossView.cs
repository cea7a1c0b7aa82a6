/*
 * Drives one pooled boss from enable to despawn. Update moves it back and forth between minX and
 * maxX, while two coroutines fire aimed bullets and count down the time limit. Hits arrive through
 * CaculateHeathyOfBoss, which applies fairy modifiers, adds to goldShooted and, on the lethal hit,
 * pays gold and a random crack reward and sets DIED. When the countdown ends or isBacked is
 * raised, DissapearBoss despawns the boss and pays the timeout reward. UIManager flags (isPaused,
 * isPowerActived, isBacked) gate each step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BossView : MonoBehaviour
{
    public GameObject bulletBoss;

    public int bossId;
    public string nameBoss;

    [Header("Time Start")]
    public int[] questId;

    public float healthy;

    public float gold;
    public float timeDisappear;
    public float timeStart;
    public float timeRespawn;
    public float timeDie;
    public float timeAttack;

    [Header("Speed Shoot Bullet")]
    public float speed;

    [HideInInspector] public bool die;

    [Header("Limit Place")]
    public float maxX;

    public float minX;
    public FishState stateBoss;
    private GameObject bullet;
    private float oldSpeed;
    private Animator anim;
    private bool isPoision;
    private int countPoision;
    private int goldShooted;

    private void Start()
    {
        // oldSpeed keeps the inspector speed as the patrol magnitude, and speed is later switched
        // between +oldSpeed and -oldSpeed.
        oldSpeed = speed;
        speed = oldSpeed;
        anim = GetComponent<Animator>();
    }

    /// <summary>
    /// Runs every time the pooled boss is re-enabled, so per-fight state is reset here rather than
    /// in Start.
    /// </summary>
    private void OnEnable()
    {
        stateBoss = FishState.SWIMING;
        
        if(!TutorialManager.instance.isTut)
        {
            // Outside the tutorial the time limit is always 30 seconds, and during the tutorial
            // the inspector value is kept.
            timeDisappear = 30;
        }

        goldShooted = 0;
        isPoision = false;
        healthy = BossManager.Instance.healthyOfBoss[bossId];

        StartCoroutine(CountDown());
        StartCoroutine(DelayAttack());
    }

    private void OnDisable()
    {
        StopCoroutine("CountDown");
        StopCoroutine("DelayAttack");
    }

    private void Update()
    {
        GetState();
    }

    private void GetState()//Set State for boss
    {
        switch (stateBoss)
        {
            case FishState.SWIMING:
                if (!UIManager.Instance.isPaused)
                {
                    BossMove();
                }
                break;

            case FishState.DIED:
                BossDie();
                break;
        }
    }

    private void BossMove()//Swiming Boss Left to Right ,Right to Left
    {
        if (!die)
        {
            // Past maxX the direction turns negative, below minX it turns positive, and in between
            // it is kept. With oldSpeed 2 and x at 5.1 beyond maxX 5, speed becomes -2 and the
            // boss moves left 2 units per second.
            if (transform.position.x > maxX)
            {
                speed = -oldSpeed;
            }
            else if (transform.position.x < minX)
            {
                speed = oldSpeed;
            }
            transform.Translate(Vector2.right * speed * Time.deltaTime);
        }
        else
        {
            stateBoss = FishState.DIED;
        }
    }

    public void CaculateHeathyOfBoss(float damage)// Processing boss damage , State died
    {
        // Fairy modifiers apply only while the power is active: 11 adds 15% and pays 5 coins per
        // hit, 0 removes 25%, 5 removes 35%, and 8 adds 25%. A 100 damage hit with fairy 5 becomes
        // 100 - 35 = 65.
        if (UIManager.Instance.isPowerActived)
        {
            if (FishManager.Instance.currentFairyInUse == 11)
            {
                damage += (float)(0.15 * damage);
                Unicorn.CoinManager.Instance.AddCoins(5);
            }
            else if (FishManager.Instance.currentFairyInUse == 0)
            {
                damage -= (float)(0.25 * damage);
            }
            else if (FishManager.Instance.currentFairyInUse == 5)
            {
                damage -= (float)(0.35 * damage);
            }
            else if (FishManager.Instance.currentFairyInUse == 8)
            {
                damage += (float)(0.25 * damage);
            }
        }

        
        // Every hit adds the current gun's goldPerShoot, whether or not damage is applied.
        goldShooted += FishManager.Instance.listWeapon[FishManager.Instance.currentGun].goldPerShoot;

        // With fairy 9 under active power, the hit starts a poison run if none is running and its
        // own damage is not subtracted, so health falls only through DelayPoision.
        if (UIManager.Instance.isPowerActived && FishManager.Instance.currentFairyInUse == 9)
        {
            if (!isPoision)
            {
                isPoision = true;
                StartCoroutine(DelayPoision());
            }
        }
        else
        {
            // A hit that would take health to zero or below clamps it to 0, pays the boss's gold,
            // hides the health bar and the countdown, rolls a gift, shows the reward popup and sets
            // DIED.
            if (healthy - damage <= 0)
            {
                healthy = 0;
                UIManager.Instance.DecreaseHealBossUI(damage, healthy);
                Unicorn.CoinManager.Instance.AddCoins((int)gold);
                UIManager.Instance.healBossBar.SetActive(false);
                UIManager.Instance.countDownTxt.transform.parent.gameObject.SetActive(false);
                RandomGift();
                ButtonOption button1 = new ButtonOption();
                button1.ButtonName = "Đóng";
                button1.ButtonOnClick = () =>
                {
                    PopupManager.Instance.HidePopup();
                    UIManager.Instance.OkRewardBossUI();
                    UIManager.Instance.btnBossProcess.interactable = true;
                };
                PopupManager.Instance.MessageBox("Thông Báo", "Bạn đã nhận được " + gold.ToString("N0") + " coin và phần quà ngẫu nhiên", new ButtonOption[] { button1 });
                stateBoss = FishState.DIED;
            }
            else
            {
                healthy -= damage;
                UIManager.Instance.DecreaseHealBossUI(damage, healthy);
            }
        }
    }

    private IEnumerator DelayPoision()//Dame per time for Poision
    {
        countPoision = 0;
        // Each tick removes 3% of current health, so 1000 drops to 970, 940.9, 912.67 and 885.29.
        // The first tick lands at once, and the run ends after four ticks one second apart.
        while (isPoision)
        {
            healthy -= (float)(0.03 * healthy);
            countPoision++;
            yield return new WaitForSeconds(1);
            if (countPoision == 4)
            {
                isPoision = false;
            }
        }
    }

    private void BossDie()//Dispawn Boss
    {
        FactoryController.Instance.bossFactory.DespawnEnemy(gameObject);
    }

    public void RandomGift()//Random Gift
    {
        if (nameBoss.Equals("Azure Dragon"))
        {
            // Random.Range with integer bounds returns 0 to 99. Azure Dragon gives 4 cracks for
            // 0-14 (15%), 3 for 15-44 (30%), 2 for 45-80 (36%) and 1 for 81-99 (19%).
            int randomVal = Random.Range(0, 100);
            if (randomVal <= 14)
            {
                Unicorn.CoinManager.Instance.AddCracks(4);
            }
            else if (randomVal <= 44 && randomVal > 14)
            {
                Unicorn.CoinManager.Instance.AddCracks(3);
            }
            else if (randomVal > 44 && randomVal <= 80)
            {
                Unicorn.CoinManager.Instance.AddCracks(2);
            }
            else if (randomVal > 80)
            {
                Unicorn.CoinManager.Instance.AddCracks(1);
            }
        }
        else if (nameBoss.Equals("Vermilion Bird"))
        {
            // Vermilion Bird gives 3 cracks at 16%, 2 at 35% and 1 at 49%.
            int randomVal = Random.Range(0, 100);
            if (randomVal <= 15)
            {
                Unicorn.CoinManager.Instance.AddCracks(3);
            }
            else if (randomVal <= 50 && randomVal > 15)
            {
                Unicorn.CoinManager.Instance.AddCracks(2);
            }
            else if (randomVal > 50)
            {
                Unicorn.CoinManager.Instance.AddCracks(1);
            }
        }
        else if (nameBoss.Equals("White Tiger"))
        {
            // White Tiger gives 3 cracks at 10%, 2 at 30% and 1 at 60%.
            int randomVal = Random.Range(0, 100);
            if (randomVal <= 9)
            {
                Unicorn.CoinManager.Instance.AddCracks(3);
            }
            else if (randomVal <= 39 && randomVal > 9)
            {
                Unicorn.CoinManager.Instance.AddCracks(2);
            }
            else if (randomVal > 39)
            {
                Unicorn.CoinManager.Instance.AddCracks(1);
            }
        }
        else
        {
            // Any other name gives 2 cracks at 10% and otherwise 1.
            int randomVal = Random.Range(0, 100);
            if (randomVal <= 9)
            {
                Unicorn.CoinManager.Instance.AddCracks(2);
            }
            else if (randomVal > 9)
            {
                Unicorn.CoinManager.Instance.AddCracks(1);
            }
        }
        UIManager.Instance.UpdateCoin();
    }

    private IEnumerator DelayAttack()//For Delay Attack Boss
    {
        // The first shot waits timeStart. After that, a shot is tried every timeRespawn seconds
        // while PlayerController.start stays true, and paused or DIED cycles still wait the full
        // interval.
        yield return new WaitForSeconds(timeStart);
        while (PlayerController.Instance.start)
        {
            if (!UIManager.Instance.isPaused)
            {
                if (stateBoss != FishState.DIED)
                {
                    // The bullet type comes from FishManager.bossId, not from this boss's own
                    // bossId field.
                    bullet = FactoryController.Instance.bossBulletFactory.SpawnBullet(FishManager.Instance.bossId, transform);
                    Vector2 dir;
                    dir = PlayerController.Instance.transform.position - bullet.transform.position;
                    // The impulse has the size of the bullet's speed along the unit vector from
                    // bullet to player, so the shot heads for where the player is when it is
                    // fired.
                    bullet.GetComponent<Rigidbody2D>().AddForce(dir.normalized * bullet.GetComponent<BulletBoss>().speed, ForceMode2D.Impulse);
                    Vector3 direction = PlayerController.Instance.transform.position - transform.position;
                    bullet.transform.rotation = Quaternion.FromToRotation(Vector3.down, direction);
                }
            }
            yield return new WaitForSeconds(timeRespawn);
        }
        yield return null;
    }

    private IEnumerator DelayAttackAnim()// Attack Boss Animation
    {
        while (healthy > 0)
        {
            anim.SetTrigger("IsAttack");
            yield return new WaitForSeconds(timeAttack);
        }
        yield return null;
    }

    private IEnumerator CountDown()//CountDown for Boss, if out of time, boss disappears
    {
        // The loop runs while time is 0 or more, so a 30 second limit shows 30 down to 0 and ends
        // at -1, about 31 unpaused seconds later. Paused seconds still refresh the text but are
        // not counted.
        float time = timeDisappear;
        UIManager.Instance.countDownTxt.transform.parent.gameObject.SetActive(true);
        while (time >= 0)
        {
            // isBacked is consumed here, so the back action ends the fight early with the timeout
            // payout.
            if (UIManager.Instance.isBacked)
            {
                UIManager.Instance.isBacked = false;
                DissapearBoss();
                StopCoroutine(CountDown());
            }
            UIManager.Instance.countDownTxt.text = time + string.Empty;

            // append time and go to next second
            yield return new WaitForSeconds(1f);
            if (!UIManager.Instance.isPaused)
            {
                time--;
            }
        }
        if (time <= 0)
        {
            DissapearBoss();
        }
        yield return null;
    }

    private void DissapearBoss()
    {
        BossDie();
        UIManager.Instance.healBossBar.SetActive(false);
        UIManager.Instance.countDownTxt.transform.parent.gameObject.SetActive(false);
        UIManager.Instance.OkRewardBossUI();
        CaculateGold(goldShooted);
        UIManager.Instance.btnBossProcess.interactable = true;
    }

    private void CaculateGold(int damage)
    {
        // Outside the tutorial a timeout always pays a fixed 20000 coins. In the tutorial it pays
        // 1.1 times the shot tally, truncated, so 500 pays 550.
        if (!TutorialManager.instance.isTut)
        {
            goldShooted = 20000;
            Unicorn.CoinManager.Instance.AddCoins(goldShooted);
        }
        else
        {
            Unicorn.CoinManager.Instance.AddCoins((int)(goldShooted * 1.1f));
            goldShooted = (int)(goldShooted * 1.1f);
        }
        ButtonOption button1 = new ButtonOption();
        button1.ButtonName = "Đóng";
        button1.ButtonOnClick = () =>
        {
            TutorialManager.instance.SetupFairySelect();
            TutorialManager.instance.DoneTutorial();
            PopupManager.Instance.HidePopup();
        };
        PopupManager.Instance.MessageBox("Thông Báo", "Bạn đã nhận được " + goldShooted + " coin", new ButtonOption[] { button1 });
    }
}
