/*
 * Like the scene singleton, but the object that claims Instance is kept alive across scene loads,
 * so the first copy persists and copies arriving with later scenes remove themselves.
 */
using UnityEngine;

public class ManualSingletonMonoDontDestroyOnLoad<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance { get; private set; }

    private void Reset()
    {
        gameObject.name = typeof(T).Name;
    }

    public virtual void Awake()
    {
        if (Instance == null)
        {
            Instance = (T)(object)this;

        }
        else
        {
            Destroy(gameObject);
        }

        // Also reached for a duplicate, but Unity defers Destroy until the end of the frame, so
        // that object is still removed.
        DontDestroyOnLoad(gameObject);
    }


    public virtual void OnDestroy()
    {
        // Only the owner clears Instance, so a destroyed duplicate leaves the persistent one
        // registered.
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
