/*
 * Fires the current gun's bullet toward each click while the game has started and is not paused,
 * and shows the armour child for fairy powers.
 */
using System.Collections;
using UnityEngine;

public class PlayerController : ManualSingletonMono<PlayerController>
{
    public bool start;
    public float speed;
    public GameObject fairyPos;
    public GameObject amorObj;

    void Update()
    {
        if (start && !UIManager.Instance.isPaused && Input.GetMouseButtonDown(0))
        {
            Vector3 dir = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
            // Atan2 gives the angle from the x axis, and subtracting 90 turns the object's up axis
            // toward the click. For example, a click straight above gives 90 - 90 = 0.
            transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90);
            // The bullet spawns at the player's position with its new rotation.
            FactoryController.Instance.bulletFactory.SpawnBullet(FishManager.Instance.currentGun, transform);
        }
    }

    public void CallAmorEffectFairy()
    {
        amorObj.SetActive(true);
        StartCoroutine(HideAmor());
    }

    public void CallAmorEffectFairy4()
    {
        CallAmorEffectFairy();
    }

    // Fairy 9's armour is hidden by UIManager when its power ends.
    public void CallAmorFairy10()
    {
        amorObj.SetActive(true);
    }

    IEnumerator HideAmor()
    {
        // The armour hides after the UI manager's power duration, read when the wait starts.
        yield return new WaitForSeconds(UIManager.Instance.timeActivePower);
        amorObj.SetActive(false);
    }
}
