using UnityEngine;

// The wheel's pointer: a slice tagged with a REWARD name ("Daily3", "Lucky2") sets the reward.
public class SpinButtonController : MonoBehaviour
{
    public static SpinButtonController Instance { get; private set; }

    public REWARD reward;

    void OnEnable()
    {
        Instance = this;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        REWARD value;
        if (System.Enum.TryParse(other.tag, out value))
        {
            reward = value;
        }
    }
}
