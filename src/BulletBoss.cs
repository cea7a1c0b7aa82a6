/*
 * Handles a boss bullet's hit. Touching the Player costs goldBullet coins and refreshes the coin
 * UI, while an Amor-tagged collider costs nothing. Both play the boom animation and return the
 * bullet to the pool one second later, and BossView reads speed to size the launch impulse.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;



public class BulletBoss: MonoBehaviour

{

    public int id;

    [HideInInspector] public Vector2 target;

    [Header("Speed Bullet")]

    public float speed;

    public int goldBullet;

    public bool shooted;



    private bool callShow;



    Animator anim;

    Rigidbody2D rb;



    // Start is called before the first frame update

    void Start()

    {

      anim = GetComponent<Animator>();

      rb = GetComponent<Rigidbody2D>();

    }



    private void OnTriggerEnter2D(Collider2D collision)

    {

      if (collision.transform.CompareTag("Player"))

      {

        Unicorn.CoinManager.Instance.RemoveCoins(goldBullet);

        UIManager.Instance.UpdateCoin();

        anim.SetTrigger("IsBoom");

        rb.velocity = Vector2.zero;

        DeSpawn();

      }

      else if (collision.CompareTag("Amor"))
      {

        anim.SetTrigger("IsBoom");

        rb.velocity = Vector2.zero;

        DeSpawn();

      }

    }



    public void SetupBullet(float sp)

    {

      speed = sp;

    }



    private void DeSpawn()

    {

      StartCoroutine(DelayDeSpawn());

    }



    private IEnumerator DelayDeSpawn()

    {

      // The bullet stays active for one second after the hit before the factory takes it back.
      yield return new WaitForSeconds(1f);



      FactoryController.Instance.bossBulletFactory.DespawnBullet(gameObject);

    }

}
