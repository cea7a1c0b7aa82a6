/*
 * Shows a popup that introduces twelve fairies, one per zodiac sign, and fills every label from
 * the TextManager singleton each time the popup is shown. PopupBase drives the lifecycle:
 * OnCustomShow calls CheckLanguage after the base show, so the text matches whichever language
 * TextManager holds at that moment. Each fairy has three labels assigned in the Inspector: a
 * heading that all twelve share, a name and a description. PressCancel plays the shared button
 * sound through SoundManager and asks PopupManager to hide the current popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Unicorn;

public class IntroduceFairy : PopupBase
{
    #region Fields
    
    /// <summary>
    /// Popup heading, filled from fairyInfoTitle.
    /// </summary>
    [SerializeField] Text txtTitle;
    
    /// <summary>
    /// Every label must be assigned in the Inspector; CheckLanguage writes to each one, so an
    /// unassigned label throws there and stops the labels after it from being filled.
    /// </summary>
    [SerializeField] Text txtTitleDescriptionAquarius;
    [SerializeField] Text txtNameAquarius;
    [SerializeField] Text txtDescriptionAquarius;

    [SerializeField] Text txtTitleDescriptionPisces;
    [SerializeField] Text txtNamePisces;
    [SerializeField] Text txtDescriptionPisces;

    [SerializeField] Text txtTitleDescriptionAries;
    [SerializeField] Text txtNameAries;
    [SerializeField] Text txtDescriptionAries;

    [SerializeField] Text txtTitleDescriptionTaurus;
    [SerializeField] Text txtNameTaurus;
    [SerializeField] Text txtDescriptionTaurus;

    [SerializeField] Text txtTitleDescriptionGemini;
    [SerializeField] Text txtNameGemini;
    [SerializeField] Text txtDescriptionGemini;

    /// <summary>
    /// The fields named Cancel hold the Cancer fairy's heading, name and description.
    /// </summary>
    [SerializeField] Text txtTitleDescriptionCancel;
    [SerializeField] Text txtNameCancel;
    [SerializeField] Text txtDescriptionCancel;

    [SerializeField] Text txtTitleDescriptionLeo;
    [SerializeField] Text txtNameLeo;
    [SerializeField] Text txtDescriptionLeo;

    [SerializeField] Text txtTitleDescriptionVirgo;
    [SerializeField] Text txtNameVirgo;
    [SerializeField] Text txtDescriptionVirgo;

    [SerializeField] Text txtTitleDescriptionLibra;
    [SerializeField] Text txtNameLibra;
    [SerializeField] Text txtDescriptionLibra;

    [SerializeField] Text txtTitleDescriptionScorpius;
    [SerializeField] Text txtNameScorpius;
    [SerializeField] Text txtDescriptionScorpius;

    [SerializeField] Text txtTitleDescriptionSagittarius;
    [SerializeField] Text txtNameSagittarius;
    [SerializeField] Text txtDescriptionSagittarius;

    [SerializeField] Text txtTitleDescriptionCapricorn;
    [SerializeField] Text txtNameCapricorn;
    [SerializeField] Text txtDescriptionCapricorn;

    #endregion

    #region Public Functions
    /// <summary>
    /// HidePopup takes no argument, so which popup closes is decided by PopupManager, not by this
    /// instance.
    /// </summary>
    public void PressCancel()
    {
        ListenButtonSFX();

        PopupManager.Instance.HidePopup();
    }

    /// <summary>
    /// Used by PressCancel; it is public, so other callers can play the same button sound without
    /// closing the popup.
    /// </summary>
    public void ListenButtonSFX()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.button, true);
    }

    #endregion

    #region PopupBase Functions
    /// <summary>
    /// Relabels on every show, so a language change made while the popup was hidden appears the
    /// next time it opens.
    /// </summary>
    public override void OnCustomShow(params object[] instantiateData)
    {
        base.OnCustomShow(instantiateData);
        CheckLanguage();
    }

    /// <summary>
    /// Adds nothing to the base hide.
    /// </summary>
    public override void OnCustomHide()
    {
        base.OnCustomHide();
    }
    #endregion

    /// <summary>
    /// Copies the current strings instead of subscribing to changes, so a language switch while the
    /// popup is open shows only after the next show or call.
    /// </summary>
    public void CheckLanguage()
    {
        
        txtTitle.text = TextManager.instance.fairyInfoTitle;
        

        // The same shared fairyDescription heading is written to all twelve title labels; only the
        // name and description differ per fairy.
        txtTitleDescriptionAquarius.text = TextManager.instance.fairyDescription;
        txtNameAquarius.text = TextManager.instance.fairyAquariusName;
        txtDescriptionAquarius.text = TextManager.instance.fairyAquariusDes;

        txtTitleDescriptionPisces.text = TextManager.instance.fairyDescription;
        txtNamePisces.text = TextManager.instance.fairyPiscesName;
        txtDescriptionPisces.text = TextManager.instance.fairyPiscesDes;

        txtTitleDescriptionAries.text = TextManager.instance.fairyDescription;
        txtNameAries.text = TextManager.instance.fairyAriesName;
        txtDescriptionAries.text = TextManager.instance.fairyAriesDes;

        txtTitleDescriptionTaurus.text = TextManager.instance.fairyDescription;
        txtNameTaurus.text = TextManager.instance.fairyTaurusName;
        txtDescriptionTaurus.text = TextManager.instance.fairyTaurusDes;

        txtTitleDescriptionGemini.text = TextManager.instance.fairyDescription;
        txtNameGemini.text = TextManager.instance.fairyGeminiName;
        txtDescriptionGemini.text = TextManager.instance.fairyGeminiDes;

        // Cancel labels are filled from the fairyCancer strings.
        txtTitleDescriptionCancel.text = TextManager.instance.fairyDescription;
        txtNameCancel.text = TextManager.instance.fairyCancerName;
        txtDescriptionCancel.text = TextManager.instance.fairyCancerDes;

        txtTitleDescriptionLeo.text = TextManager.instance.fairyDescription;
        txtNameLeo.text = TextManager.instance.fairyLeoName;
        txtDescriptionLeo.text = TextManager.instance.fairyLeoDes;

        txtTitleDescriptionVirgo.text = TextManager.instance.fairyDescription;
        txtNameVirgo.text = TextManager.instance.fairyVirgoName;
        txtDescriptionVirgo.text = TextManager.instance.fairyVirgoDes;

        txtTitleDescriptionLibra.text = TextManager.instance.fairyDescription;
        txtNameLibra.text = TextManager.instance.fairyLibraName;
        txtDescriptionLibra.text = TextManager.instance.fairyLibraDes;

        txtTitleDescriptionScorpius.text = TextManager.instance.fairyDescription;
        txtNameScorpius.text = TextManager.instance.fairyScorpiusName;
        txtDescriptionScorpius.text = TextManager.instance.fairyScorpiusDes;

        txtTitleDescriptionSagittarius.text = TextManager.instance.fairyDescription;
        txtNameSagittarius.text = TextManager.instance.fairySagittariusName;
        txtDescriptionSagittarius.text = TextManager.instance.fairySagittariusDes;

        txtTitleDescriptionCapricorn.text = TextManager.instance.fairyDescription;
        txtNameCapricorn.text = TextManager.instance.fairyCapricornName;
        txtDescriptionCapricorn.text = TextManager.instance.fairyCapricornDes;
    }
}
