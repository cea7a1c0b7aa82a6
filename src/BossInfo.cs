/*
 * Holds UI references for one boss entry: id, image, name, requirement panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossInfo : MonoBehaviour
{
    public Text txtId;
    public Image imgBoss;
    public Text txtName;
    public GameObject pn_Require;
}
