/*
 * Shows one row per fairy in FishManager's list, copied from the row template under content and
 * given the fairy's store sprite. The row's Button selects the fairy, and its first child's Button
 * opens the detail popup. Selecting saves the choice in FishManager and PlayerPrefs, refreshes the
 * UI and closes; hiding destroys the rows so each show rebuilds them.
 */
using UnityEngine;
using UnityEngine.UI;

public class FairySelectPopup : PopupBase
{
    // a Button showing the fairy; its first child is the detail Button
    public GameObject fairyRow;
    public Transform content;

    public void PressCancel()
    {
        Unicorn.SoundManager.Instance.PlaySound(Unicorn.SoundManager.Instance.button, true, 1.0f);
        PopupManager.Instance.HidePopup();
    }

    public override void OnCustomShow(object[] instantiateData)
    {
        for (int i = 0; i < FishManager.Instance.listFairy.Count; i++)
        {
            // A per-iteration copy, so each listener keeps its own index instead of the loop's
            // final value.
            int id = i;
            GameObject row = Instantiate(fairyRow, content);
            row.GetComponent<Image>().sprite = SpriteManager.Instance.listFairyInStore[id];
            row.GetComponent<Button>().onClick.AddListener(() => SelectFairy(id));
            row.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => ShowDetail(id));
        }
    }

    public override void OnCustomHide()
    {
        foreach (Transform row in content)
        {
            Destroy(row.gameObject);
        }
    }

    public void SelectFairy(int id)
    {
        FishManager.Instance.currentFairyInUse = id;
        PlayerPrefs.SetInt(KEY.KEY_FAIRYINUSE, id);
        UIManager.Instance.CheckLastTimePlayFairyInUse();
        PopupManager.Instance.HidePopup();
    }

    public void ShowDetail(int id)
    {
        PopupManager.Instance.ShowPopup(PopupType.FairyDetail, id);
    }
}
