/*
 * Makes a coin bob up and down and spin in place. GoUp ends the bobbing and flies the coin upward,
 * then hides it and parks it under CoinManager. The stop flag is the only state shared between the
 * coroutines.
 */
using UnityEngine;
using System.Collections;

public class CoinController : MonoBehaviour
{
    /// <summary>
    /// Set by GoUp and checked by Bounce every frame, so bobbing ends within one frame.
    /// </summary>
    bool stop;
    void Start()
    {

        StartCoroutine(Bounce());
        StartCoroutine(Rotate());
    }

    public void GoUp()
    {
        stop = true;
        StartCoroutine(Up());
    }

    IEnumerator Rotate()
    {
        while (true)
        {
            transform.Rotate(Vector3.up * 2f); // Adjust the rotation speed as needed
            yield return null; // Wait for the next frame before continuing
        }
    }

    IEnumerator Bounce()
    {
        while (true)
        {
            // One cycle lasts bounceTime: 0.5 s rising 0.5 units, then 0.5 s falling back.
            float bounceTime = 1.0f;
            // startY is re-read each cycle, so the coin bobs around wherever it currently is.
            float startY = transform.position.y;
            float endY = startY + 0.5f;

            // Up
            float currentTime = 0f;
            while (currentTime < bounceTime / 2)
            {
                if (stop)
                {
                    yield break;
                }
                currentTime += Time.deltaTime;
                // fraction can pass 1 on the last frame, but Lerp clamps it, so the coin ends
                // exactly on endY.
                float fraction = currentTime / (bounceTime / 2);
                float newY = Mathf.Lerp(startY, endY, fraction);
                Vector3 newPos = transform.position;
                newPos.y = newY;
                transform.position = newPos;
                yield return null;
            }

            // Down
            float currentTime2 = 0f;
            while (currentTime2 < bounceTime / 2)
            {
                if (stop)
                {
                    yield break;
                }
                currentTime2 += Time.deltaTime;
                float fraction = currentTime2 / (bounceTime / 2);
                float newY = Mathf.Lerp(endY, startY, fraction);
                Vector3 newPos = transform.position;
                newPos.y = newY;
                transform.position = newPos;
                yield return null;
            }
        }
    }
    IEnumerator Up()
    {
        float bounceTime = 1.0f;
        float startY = transform.position.y;
        // Rises 10 units in half a second.
        float endY = startY + 10;

        // Up
        float currentTime = 0f;
        while (currentTime < bounceTime / 2)
        {
            
            currentTime += Time.deltaTime;
            float fraction = currentTime / (bounceTime / 2);
            float newY = Mathf.Lerp(startY, endY, fraction);
            Vector3 newPos = transform.position;
            newPos.y = newY;
            transform.position = newPos;
            yield return null;

        }
        // The coroutine stops only at its next yield, so the lines after deactivation still run
        // this frame, restoring the collider, position and parent.
        this.gameObject.SetActive(false);
        GetComponent<MeshCollider>().enabled = true;
        transform.position = Vector3.zero;
        this.transform.parent = CoinManager.Instance.transform;
    }
}
