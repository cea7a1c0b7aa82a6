/*
 * Spins its object every frame by speed degrees per second.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour
{
    public float speed;

    private void Update()
    {
        transform.Rotate(transform.forward * speed * Time.deltaTime);
    }
}
