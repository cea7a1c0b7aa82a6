/*
 * Tracks two tutorial flags, stored together as one PlayerPrefs integer. During the fairy step it
 * highlights the fairy button by moving it under UIManager's blackPanel. Awake decodes the flags,
 * and DoneTutorial and DoneTutFairy each set one flag and save both.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    public static TutorialManager instance;

    // isTut: still in the tutorial (its boss fight not yet over); isTutFairy: the fairy step is done.
    public bool isTut;
    public bool isTutFairy;
    public GameObject imgFairy;
    public GameObject imgArrow;
    public GameObject blackBoard;
    public GameObject btnBossInGame;
    public GameObject btnFairy;
    public Transform chooseTran;

    private const string KEY_TUTORIAL = "KEY_TUTORIAL";

    void Awake()
    {
        instance = this;
        // Bit 0 set means the tutorial is done and bit 1 means the fairy step is done: 0 is fresh,
        // 1 is tutorial only, 2 is fairy only, 3 is both. A missing key reads 0.
        int step = PlayerPrefs.GetInt(KEY_TUTORIAL);
        isTut = step % 2 == 0;
        isTutFairy = step >= 2;
    }

    public void SetupFairySelect()
    {
        if (isTutFairy || btnFairy.transform.parent == UIManager.Instance.blackPanel.transform)
        {
            return;
        }
        blackBoard.SetActive(true);
        imgFairy.SetActive(true);
        imgArrow.SetActive(true);
        chooseTran.gameObject.SetActive(true);
        UIManager.Instance.SetParentObj(btnFairy);
    }

    public void SetObjBack(Transform obj)
    {
        if (obj.parent == UIManager.Instance.blackPanel.transform)
        {
            obj.SetParent(UIManager.Instance.oldParent);
        }
    }

    public void DoneTutorial()
    {
        isTut = false;
        SaveTutorial();
    }

    public void DoneTutFairy()
    {
        isTutFairy = true;
        SaveTutorial();
    }

    private void SaveTutorial()
    {
        PlayerPrefs.SetInt(KEY_TUTORIAL, (isTut ? 0 : 1) + (isTutFairy ? 2 : 0));
    }
}
