/*
 * Holds references to one task panel's star, fish image, texts, progress fill and reward button,
 * with no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleTask : MonoBehaviour
{
    public GameObject starObj;
    public Image fishImg;
    public Text infoTxt, infoMainTxt;
    public Image percentImg;
    public Text percentTxt;
    public Text coinTxt;
    public Text timeTxt;
    public Text txtLabelReward;
    public Text txtProcessLabel;
    public Button rewardBtn;
}
