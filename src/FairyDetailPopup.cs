/*
 * Shows the name, icon and description of one fairy whose index is passed in on show. The index
 * selects an entry from fairy store data saved as JSON in PlayerPrefs and a sprite from
 * SpriteManager. For indexes 0 to 11 it also selects localized name and description strings from
 * TextManager. The popup destroys its own GameObject when hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class FairyDetailPopup : PopupBase
{
    public Text title;
    public Image icon;
    public Text detail;
    public Button close;

    private string fairyJsonString;
    private ListFairyData listFairyData;

    private int id;
    /// <summary>
    /// Hides the popup first, then plays the button sound.
    /// </summary>
    public void PressCancel()
    {
        PopupManager.Instance.HidePopup();
        ListenButtonSFX();
    }

    public void ListenButtonSFX()
    {
        Unicorn.SoundManager.Instance.PlaySound(Unicorn.SoundManager.Instance.button, true, 1.0f);
    }
    public override void OnCustomShow(object[] instantiateData)
    {
        // instantiateData must hold a boxed int at index 0; an empty array or another type throws
        // here.
        id = (int)instantiateData[0];
        ShowDetail(id);
    }
    /// <summary>
    /// Runs the base hide first, then destroys the GameObject, which removes this popup together
    /// with the listener added in ShowDetail.
    /// </summary>
    public override void OnCustomHide()
    {
        base.OnCustomHide();
        Destroy(gameObject);
    }

    private void ShowDetail(int idFairy)
    {
        // Reloads and parses the stored data on every show, so it reflects the latest save. The
        // index must be valid for both listFairyItem and listFairyInStore, or the lookups throw.
        fairyJsonString = PlayerPrefs.GetString(KEY.KEY_FAIRYSTORE);
        listFairyData = JsonUtility.FromJson<ListFairyData>(fairyJsonString);
        // The switch below overwrites this name for indexes 0 to 11, so the stored name stays only
        // for higher indexes.
        title.text = listFairyData.listFairyItem[idFairy].name;
        icon.sprite = SpriteManager.Instance.listFairyInStore[idFairy];

        switch (idFairy)
        {
            case 0:
                title.text = TextManager.instance.fairyAquariusName;
                break;
            case 1:
                title.text = TextManager.instance.fairyPiscesName;
                break;
            case 2:
                title.text = TextManager.instance.fairyAriesName;
                break;
            case 3:
                title.text = TextManager.instance.fairyTaurusName;
                break;
            case 4:
                title.text = TextManager.instance.fairyGeminiName;
                break;
            case 5:
                title.text = TextManager.instance.fairyCancerName;
                break;
            case 6:
                title.text = TextManager.instance.fairyLeoName;
                break;
            case 7:
                title.text = TextManager.instance.fairyVirgoName;
                break;
            case 8:
                title.text = TextManager.instance.fairyLibraName;
                break;
            case 9:
                title.text = TextManager.instance.fairyScorpiusName;
                break;
            case 10:
                title.text = TextManager.instance.fairySagittariusName;
                break;
            case 11:
                title.text = TextManager.instance.fairyCapricornName;
                break;
        }

        // An index outside 0 to 11 leaves detail with whatever text it already had.
        switch (idFairy)
        {
            case 0:
                detail.text = TextManager.instance.fairyAquariusDes;
                break;
            case 1:
                detail.text = TextManager.instance.fairyPiscesDes;
                break;
            case 2:
                detail.text = TextManager.instance.fairyAriesDes;
                break;
            case 3:
                detail.text = TextManager.instance.fairyTaurusDes;
                break;
            case 4:
                detail.text = TextManager.instance.fairyGeminiDes;
                break;
            case 5:
                detail.text = TextManager.instance.fairyCancerDes;
                break;
            case 6:
                detail.text = TextManager.instance.fairyLeoDes;
                break;
            case 7:
                detail.text = TextManager.instance.fairyVirgoDes;
                break;
            case 8:
                detail.text = TextManager.instance.fairyLibraDes;
                break;
            case 9:
                detail.text = TextManager.instance.fairyScorpiusDes;
                break;
            case 10:
                detail.text = TextManager.instance.fairySagittariusDes;
                break;
            case 11:
                detail.text = TextManager.instance.fairyCapricornDes;
                break;
        }
        // Adds the close listener in code on every call rather than relying on the inspector.
        close.onClick.AddListener(delegate { PressCancel(); });
    }
}
