/*
 * A quest popup that, when shown, fills mainContent and dailyContent through FishManager, passing
 * the first btnSimple entry and currentTaskList to both. On hide it asks FishManager to clear the
 * board again.
 */
using UnityEngine;

public class TaskPopup : PopupBase
{
    public Transform mainContent;
    public Transform dailyContent;

    public void PressCancel()
    {
        Unicorn.SoundManager.Instance.PlaySound(Unicorn.SoundManager.Instance.button, true, 1.0f);
        PopupManager.Instance.HidePopup();
    }

    public override void OnCustomShow(object[] instantiateData)
    {
        FishManager.Instance.CreateTaskMain(FishManager.Instance.btnSimple[0], mainContent, FishManager.Instance.currentTaskList);
        FishManager.Instance.CreateTask(FishManager.Instance.btnSimple[0], dailyContent, FishManager.Instance.currentTaskList);
    }

    public override void OnCustomHide()
    {
        FishManager.Instance.RemoveTaskOnBoard();
    }
}
