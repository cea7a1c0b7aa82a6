/*
 * Gives a MonoBehaviour subclass a static Instance: the first copy to run Awake claims it, any
 * later copy destroys its own GameObject, and OnDestroy releases the slot.
 */
using UnityEngine;

public class ManualSingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance { get; private set; }

    /// <summary>
    /// Unity calls Reset in the Editor when the component is added or reset, renaming the object
    /// after T.
    /// </summary>
    private void Reset()
    {
        gameObject.name = typeof(T).Name;
    }

    public virtual void Awake()
    {
        if (Instance == null)
        {
            // The cast goes through object because this is typed as the base class; it holds only
            // when the subclass is T itself.
            Instance = (T)(object)this;
        }
        else
        {
            Destroy(gameObject);
        }
    }


    public virtual void OnDestroy()
    {
        // Only the owner clears Instance, so destroying a duplicate leaves the live instance
        // registered.
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
