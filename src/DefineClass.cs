/*
 * A MonoBehaviour whose empty Start and Update run no logic.
 */
using UnityEngine;

public class DefineClass : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
