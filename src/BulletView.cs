/*
 * Fires a pooled bullet forward with a single physics impulse and keeps its collider off for a
 * short delay. When it hits a fish, a boss or a boss bullet, it spawns a hit grid through the
 * factory and returns itself to the bullet pool; a boss takes the current gun's damage. It is also
 * returned to the pool when it exits a camera-tagged trigger. Launch speed is read from the weapon
 * currently selected in FishManager each time the object is enabled, so a reused bullet picks up
 * weapon changes.
 */
using System.Collections;
using System.Collections.Generic;
using Unicorn;
using UnityEngine;

public class BulletView : MonoBehaviour
{
    /// <summary>
    /// Passed to the grid factory to choose which hit effect is spawned.
    /// </summary>
    public int idBullet;
    public GameObject gridBullet;
    [HideInInspector]
    public Vector2 target;

    public float speed;
    public int Damage;
    public int priceGun;

    public int goldShoot;
    public bool unlock;
    public bool shooted = false;
    private Rigidbody2D rb;
    private Quaternion dir;
    /// <summary>
    /// Set once a hit grid has been shown, so MoveBullet instantiates at most one grid.
    /// </summary>
    private bool callShow = false;
    /// <summary>
    /// Decided in OnEnable from the power and fairy state, and read only by CheckPosition.
    /// </summary>
    private bool check = false;

    /// <summary>
    /// Seconds the collider stays disabled after each enable.
    /// </summary>
    public float timeDelay;


    private void OnEnable()
    {
        // OnEnable runs on every reuse from the pool, so the impulse and the collider delay are
        // applied again on each launch.
        rb = GetComponent<Rigidbody2D>();
        rb.AddForce((Vector2)transform.up.normalized * FishManager.Instance.listWeapon[FishManager.Instance.currentGun].speedValue, ForceMode2D.Impulse);
        // The collider starts off so the bullet can hit nothing until TurnOnCollider2D turns it
        // back on.
        gameObject.GetComponent<Collider2D>().enabled = false;

        if (UIManager.Instance.isPowerActived)
        { 
            // With power active, fairy 0 or 5 clears check, and any other fairy sets it. Without
            // power, check is always set.
            if(FishManager.Instance.currentFairyInUse == 0 || FishManager.Instance.currentFairyInUse == 5)
            {
                check = false;
            }
            else
            {
               
                check = true;
            }
            StartCoroutine(TurnOnCollider2D());
        }
        else
        {
            check = true;
            StartCoroutine(TurnOnCollider2D());
        }
    }    

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.transform.CompareTag(Tags.EASYFISH) || collision.transform.CompareTag(Tags.HARDFISH))
        {
            FactoryController.Instance.gridFactory.SpawnGrid(idBullet, transform);
            callShow = true;
            DespawnBullet();
        }
        else if (collision.transform.CompareTag(Tags.BULLETBOSS))
        {
            FactoryController.Instance.gridFactory.SpawnGrid(idBullet, this.transform);
            // This returns the bullet to the same pool as DespawnBullet, but calls the factory
            // directly.
            FactoryController.Instance.bulletFactory.DespawnBullet(this.gameObject);
        }
        else if (collision.CompareTag(Tags.BOSS))
        {
            FactoryController.Instance.gridFactory.SpawnGrid(idBullet, this.transform);       
            collision.GetComponent<BossView>().CaculateHeathyOfBoss(StoreUIManager.Instance.weaponDatabase.weaponList[FishManager.Instance.currentGun].GetTrueDamage());
            DespawnBullet();
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        // Fires when the bullet leaves a collider tagged MainCamera, and returns the bullet to the
        // pool.
        if (col.CompareTag("MainCamera"))
        {
            DespawnBullet();
        }
    }
    


    public void SetupBullet(float sp, Quaternion rotation, Vector2 tg)
    {

    }
    /// <summary>
    /// Deducts the coins, then refreshes the on-screen total from CoinManager.
    /// </summary>
    void RemoveCoin(int coin)
    {
        CoinManager.Instance.RemoveCoins(coin);
        UIManager.Instance.coinTxt.text = CoinManager.Instance.Coins.ToString();
    }

    void MoveBullet()
    {
        // Arrival test: both coordinates must share an integer part with the target. For example,
        // x 3.7 and target 3.2 both floor to 3. Dividing both sides by 100 keeps that comparison.
        if (Mathf.Floor(transform.position.x) / 100 == Mathf.Floor(target.x) / 100)
        {
            if (Mathf.Floor(transform.position.y) / 100 == Mathf.Floor(target.y) / 100)
            {
                if (!callShow)
                {
                    Instantiate(gridBullet, transform.position, transform.rotation);
                    callShow = true;
                }
                return;
            }
        }

       // Slerp with t = 1 jumps straight to dir.
       transform.rotation = Quaternion.Slerp(transform.rotation, dir, 1f);
        // Scaled by deltaTime, so travel per second does not depend on frame rate.
        transform.Translate(Vector3.up * speed * Time.deltaTime);
    }

    void CheckPosition()
    {
        if (check)
        {
            if (Mathf.Floor(transform.position.x) / 100 == Mathf.Floor(target.x) / 100)
            {
                if (Mathf.Floor(transform.position.y) / 100 == Mathf.Floor(target.y) / 100)
                {
                    Instantiate(gridBullet, transform.position, transform.rotation);
                    callShow = true;
                }
            }
        }    
        
       
    }

    void DespawnBullet()
    {
        FactoryController.Instance.bulletFactory.DespawnBullet(gameObject);
    }  
    IEnumerator TurnOnCollider2D()
    {
        yield return new WaitForSeconds(timeDelay);
        gameObject.GetComponent<Collider2D>().enabled = true;
    }
}
