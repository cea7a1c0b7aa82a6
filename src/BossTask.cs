/*
 * Holds UI references for a boss task row: fish name, image, completion percent.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossTask : MonoBehaviour
{
    public Text nameFishTxt;
    public Image imgFish;
    public Text percentDone;
}
