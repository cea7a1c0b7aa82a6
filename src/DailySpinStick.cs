/*
 * Each time this object's 2D collider enters a trigger tagged with one of five slice colors, it
 * writes that color into DailySpin.Instance.rewardColor. The last slice entered before a wheel
 * stops decides the reward.
 */
using UnityEngine;

public class DailySpinStick : MonoBehaviour
{

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("DailyRedSlice"))
        {
            DailySpin.Instance.rewardColor = COLORSPIN.RED;
        }
        if (other.CompareTag("DailyBlueSlice"))
        {
            DailySpin.Instance.rewardColor = COLORSPIN.BLUE;
        }
        if (other.CompareTag("DailyPurpleSlice"))
        {
            DailySpin.Instance.rewardColor = COLORSPIN.PURPLE;
        }
        if (other.CompareTag("DailyGreenSlice"))
        {
            DailySpin.Instance.rewardColor = COLORSPIN.GREEN;
        }
        if (other.CompareTag("DailyYellowSlice"))
        {
            DailySpin.Instance.rewardColor = COLORSPIN.YELLOW;
        }

    }
}
