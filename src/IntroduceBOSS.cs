/*
 * Shows an information popup about four bosses, each with a tab label, an info text and a skill
 * text. Every label is filled from TextManager when the popup is shown, so the text follows the
 * language current at that time.
 */
using UnityEngine;
using UnityEngine.UI;
using Unicorn;

public class IntroduceBOSS : PopupBase
{
    [SerializeField]
    private Text txtTitle;
    [SerializeField]
    private Text txtTigerTab;
    [SerializeField]
    private Text txtInfoTigerTab;
    [SerializeField]
    private Text txtSkillTiger;
    [SerializeField]
    private Text txtPhonixTab;
    [SerializeField]
    private Text txtInfoPhonixTab;
    [SerializeField]
    private Text txtSkillPhonix;
    [SerializeField]
    private Text txtTurtleTab;
    [SerializeField]
    private Text txtInfoTurtleTab;
    [SerializeField]
    private Text txtskillTurtle;
    [SerializeField]
    private Text txtDragonTab;
    [SerializeField]
    private Text txtInfoDragonTab;
    [SerializeField]
    private Text txtSkillDragon;
    /// <summary>
    /// Plays the button sound, then hides the popup.
    /// </summary>
    public void PressCancel()
    {
        ListenButtonSFX();
        PopupManager.Instance.HidePopup();
    }

    public void ListenButtonSFX()
    {
        Unicorn.SoundManager.Instance.PlaySound(Unicorn.SoundManager.Instance.button, true, 1.0f);
    }

    public override void OnCustomShow(object[] instantiateData)
    {
        base.OnCustomShow(instantiateData);
        CheckLanguage();
    }
    /// <summary>
    /// Adds nothing to the base hide; the GameObject is not destroyed here.
    /// </summary>
    public override void OnCustomHide()
    {
        base.OnCustomHide();
    }
    /// <summary>
    /// Assigns all thirteen labels: the title plus a tab, info and skill text for each boss. Each
    /// serialized Text must be set in the inspector.
    /// </summary>
    private void CheckLanguage()
    {
        txtTitle.text = TextManager.instance.bossInfoTitle;
        txtTigerTab.text = TextManager.instance.tabTiger;
        txtPhonixTab.text = TextManager.instance.tabPhonix;
        txtTurtleTab.text = TextManager.instance.tabTurtle;
        txtDragonTab.text = TextManager.instance.tabDragon;

        txtInfoTigerTab.text = TextManager.instance.tabInfoTiger;
        txtInfoDragonTab.text = TextManager.instance.tabInfoDragon;
        txtInfoTurtleTab.text = TextManager.instance.tabInfoTurtle;
        txtInfoPhonixTab.text = TextManager.instance.tabInfoPhonix;

        txtSkillTiger.text = TextManager.instance.skillTiger;
        txtSkillPhonix.text = TextManager.instance.skillPhonix;
        txtskillTurtle.text = TextManager.instance.skillTurtle;
        txtSkillDragon.text = TextManager.instance.skillDragon;
    }
}
