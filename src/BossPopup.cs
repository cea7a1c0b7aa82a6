/*
 * Lists each boss in FishManager's boss list with its number, sprite, name and requirement rows,
 * and shows a summon button only for bosses whose task is completed. Summon records the chosen
 * boss, stops spawning and switches to the loading popup. Hiding destroys the requirement rows
 * made on show.
 */
using UnityEngine;

public class BossPopup : PopupBase
{
    public GameObject bossTask;
    public BossInfo[] bossInfos;
    public BossItem[] bossItems;

    public void PressCancel()
    {
        Unicorn.SoundManager.Instance.PlaySound(Unicorn.SoundManager.Instance.button, true, 1.0f);
        PopupManager.Instance.HidePopup();
    }

    public override void OnCustomShow(object[] instantiateData)
    {
        for (int i = 0; i < FishManager.Instance.bossList.Count; i++)
        {
            bossInfos[i].txtId.text = (i + 1).ToString();
            bossInfos[i].imgBoss.sprite = SpriteManager.Instance.listBoss[i];
            bossInfos[i].txtName.text = FishManager.Instance.bossList[i].nameOfBoss;
            FishManager.Instance.CreateBossTask(bossTask, bossInfos[i].pn_Require.transform, i);
        }
        foreach (BossItem bossItem in bossItems)
        {
            // The BossType value is used as the index into the boss list.
            bossItem.SummonButton.SetActive(FishManager.Instance.bossList[(int)bossItem.BossType].stateTask == State.COMPLETED);
        }
    }

    public void Summon(int id)
    {
        FishManager.Instance.bossId = id;
        FishManager.Instance.ClearOtherRequireBoss();
        FishManager.Instance.stopCreate = true;
        PopupManager.Instance.HidePopup();
        PopupManager.Instance.ShowPopup(PopupType.LOADING);
    }

    public override void OnCustomHide()
    {
        foreach (GameObject task in FishManager.Instance.currentTaskBossList)
        {
            Destroy(task);
        }
        // Clearing the list means the next show starts with no stale rows.
        FishManager.Instance.currentTaskBossList.Clear();
    }
}
