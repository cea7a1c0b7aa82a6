/*
 * Runs a shop popup that trades diamonds for gold coins in four fixed bundles. Each BtnNClicked
 * handler builds an OK and a Cancel ButtonOption and opens a confirmation box through
 * PopupManager. The diamond balance in CoinManager is checked only when OK is pressed: the handler
 * then either performs the trade and opens a result box, or opens a not-enough-diamonds box. All
 * visible text comes from TextManager, and ChangeText refreshes the three serialized labels on
 * every show. The two ButtonOption fields are shared scratch slots that every handler overwrites.
 */
using UnityEngine;
using UnityEngine.UI;
using Unicorn;

/// <summary>
/// Gets its show hook from PopupBase and closes boxes through PopupManager.HidePopup.
/// </summary>
public class ChargePopup : PopupBase
{
    /// <summary>
    /// Reassigned by each handler and again inside its OK callback. A box that has already been
    /// opened keeps the button it was given, so overwriting the field does not change that box.
    /// </summary>
    private ButtonOption btnOk;
    private ButtonOption btnCancel;
    [SerializeField]
    private Text txtTitle;
    [SerializeField]
    private Text txtTabPurchase;
    [SerializeField]
    private Text txtTitleCharge;
    /// <summary>
    /// Calls the base show first, then refreshes the labels so they match the language active when
    /// the popup appears.
    /// </summary>
    public override void OnCustomShow(object[] instantiateData)
    {
        base.OnCustomShow(instantiateData);
        ChangeText();
    }
    /// <summary>
    /// Trades 100 diamonds for 2000 coins. Clicking only asks for confirmation, so the balance is
    /// read when OK is pressed and reflects the amount at that moment.
    /// </summary>
    public void Btn1Clicked()
    {
        btnOk = new ButtonOption();
        btnOk.ButtonName = TextManager.instance.btnOk;
        btnOk.ButtonOnClick = delegate ()
        {
            // The check is inclusive, so a balance of exactly 100 passes and drops to 0 after the
            // trade.
            if (CoinManager.Instance.Diamons >= 100)
            {
                // Hides the confirmation box before the balance changes and before the result box
                // is opened.
                PopupManager.Instance.HidePopup();
                // Coins are added before diamonds are removed, and both changes go through
                // CoinManager.
                CoinManager.Instance.AddCoins(2000);
                CoinManager.Instance.RemoveDiamons(100);
                btnOk = new ButtonOption();
                btnOk.ButtonName = TextManager.instance.btnDone;
                btnOk.ButtonOnClick = delegate ()
                {
                    // Closing the result box is what refreshes the coin display through UIManager.
                    // The trade itself does not refresh it.
                    PopupManager.Instance.HidePopup();
                    UIManager.Instance.UpdateCoin();
                };
                // The result text is messageReward, then the amount written as a plain integer,
                // then nameGold.
                PopupManager.Instance.MessageBox(TextManager.instance.videoRewardMessage, TextManager.instance.messageReward + 2000 + TextManager.instance.nameGold, btnOk);
            }
            else
            {
                PopupManager.Instance.HidePopup();
                btnOk = new ButtonOption();
                btnOk.ButtonName = TextManager.instance.btnDone;
                btnOk.ButtonOnClick = delegate ()
                {
                    PopupManager.Instance.HidePopup();
                };
                // The failure text is messageAskDontEnough followed by the diamond name, without
                // the cost.
                PopupManager.Instance.MessageBox(TextManager.instance.videoRewardMessage, TextManager.instance.messageAskDontEnough + TextManager.instance.nameDiamond, btnOk);
            }
        };
        btnCancel = new ButtonOption();
        btnCancel.ButtonName = TextManager.instance.btnCancel;
        btnCancel.ButtonOnClick = delegate ()
        {
            PopupManager.Instance.HidePopup();
        };
        // Connector word placed between the diamond and gold amounts. Vietnamese has its own word,
        // and every other language uses the English one.
        string str;
        if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
        {
            str = " lấy ";
        }
        else
        {
            str = " get ";
        }
        // Builds the question by concatenation, e.g. messageAskTrade + "100" + nameDiamond + " get
        // " + "2000" + nameGold + "?", so spacing around the amounts depends on the TextManager
        // strings. Cancel is passed before OK.
        PopupManager.Instance.MessageBox(TextManager.instance.videoRewardMessage, TextManager.instance.messageAskTrade + 100 + TextManager.instance.nameDiamond + str + "2000" + TextManager.instance.nameGold + "?", btnCancel, btnOk);
    }
    /// <summary>
    /// Same flow as Btn1Clicked, trading 200 diamonds for 5000 coins (25 coins per diamond against
    /// 20 in the first bundle). Here the Done callback refreshes the coin display before hiding the
    /// box.
    /// </summary>
    public void Btn2Clicked()
    {
        btnOk = new ButtonOption();
        btnOk.ButtonName = TextManager.instance.btnOk;
        btnOk.ButtonOnClick = delegate ()
        {
            if (CoinManager.Instance.Diamons >= 200)
            {
                PopupManager.Instance.HidePopup();
                CoinManager.Instance.AddCoins(5000);
                CoinManager.Instance.RemoveDiamons(200);
                btnOk = new ButtonOption();
                btnOk.ButtonName = TextManager.instance.btnDone;
                btnOk.ButtonOnClick = delegate ()
                {
                    UIManager.Instance.UpdateCoin();
                    PopupManager.Instance.HidePopup();
                };
                PopupManager.Instance.MessageBox(TextManager.instance.videoRewardMessage, TextManager.instance.messageReward + 5000 + TextManager.instance.nameGold, btnOk);
            }
            else
            {
                PopupManager.Instance.HidePopup();
                btnOk = new ButtonOption();
                btnOk.ButtonName = TextManager.instance.btnDone;
                btnOk.ButtonOnClick = delegate ()
                {
                    PopupManager.Instance.HidePopup();
                };
                PopupManager.Instance.MessageBox(TextManager.instance.videoRewardMessage, TextManager.instance.messageAskDontEnough + TextManager.instance.nameDiamond, btnOk);
            }
        };
        btnCancel = new ButtonOption();
        btnCancel.ButtonName = TextManager.instance.btnCancel;
        btnCancel.ButtonOnClick = delegate ()
        {
            PopupManager.Instance.HidePopup();
        };
        string str;
        if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
        {
            str = " lấy ";
        }
        else
        {
            str = " get ";
        }
        PopupManager.Instance.MessageBox(TextManager.instance.videoRewardMessage, TextManager.instance.messageAskTrade + 200 + TextManager.instance.nameDiamond + str + "5000" + TextManager.instance.nameGold + "?", btnCancel, btnOk);
    }
    /// <summary>
    /// Same flow, trading 400 diamonds for 11000 coins, which works out to 27.5 coins per diamond.
    /// </summary>
    public void Btn3Clicked()
    {
        btnOk = new ButtonOption();
        btnOk.ButtonName = TextManager.instance.btnOk;
        btnOk.ButtonOnClick = delegate ()
        {
            if (CoinManager.Instance.Diamons >= 400)
            {
                PopupManager.Instance.HidePopup();
                CoinManager.Instance.AddCoins(11000);
                CoinManager.Instance.RemoveDiamons(400);
                btnOk = new ButtonOption();
                btnOk.ButtonName = TextManager.instance.btnDone;
                btnOk.ButtonOnClick = delegate ()
                {
                    UIManager.Instance.UpdateCoin();
                    PopupManager.Instance.HidePopup();
                };
                PopupManager.Instance.MessageBox(TextManager.instance.videoRewardMessage, TextManager.instance.messageReward + 11000 + TextManager.instance.nameGold, btnOk);
            }
            else
            {
                PopupManager.Instance.HidePopup();
                btnOk = new ButtonOption();
                btnOk.ButtonName = TextManager.instance.btnDone;
                btnOk.ButtonOnClick = delegate ()
                {
                    PopupManager.Instance.HidePopup();
                };
                PopupManager.Instance.MessageBox(TextManager.instance.videoRewardMessage, TextManager.instance.messageAskDontEnough + TextManager.instance.nameDiamond, btnOk);
            }
        };
        btnCancel = new ButtonOption();
        btnCancel.ButtonName = TextManager.instance.btnCancel;
        btnCancel.ButtonOnClick = delegate ()
        {
            PopupManager.Instance.HidePopup();
        };
        string str;
        if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
        {
            str = " lấy ";
        }
        else
        {
            str = " get ";
        }
        PopupManager.Instance.MessageBox(TextManager.instance.videoRewardMessage, TextManager.instance.messageAskTrade + 400 + TextManager.instance.nameDiamond + str + "11000" + TextManager.instance.nameGold + "?", btnCancel, btnOk);
    }
    /// <summary>
    /// Same flow, trading 500 diamonds for 14000 coins, the best rate of the four at 28 coins per
    /// diamond.
    /// </summary>
    public void Btn4Clicked()
    {
        btnOk = new ButtonOption();
        btnOk.ButtonName = TextManager.instance.btnOk;
        btnOk.ButtonOnClick = delegate ()
        {
            if (CoinManager.Instance.Diamons >= 500)
            {
                PopupManager.Instance.HidePopup();
                CoinManager.Instance.AddCoins(14000);
                CoinManager.Instance.RemoveDiamons(500);
                btnOk = new ButtonOption();
                btnOk.ButtonName = TextManager.instance.btnDone;
                btnOk.ButtonOnClick = delegate ()
                {
                    UIManager.Instance.UpdateCoin();
                    PopupManager.Instance.HidePopup();
                };
                PopupManager.Instance.MessageBox(TextManager.instance.videoRewardMessage, TextManager.instance.messageReward + 14000 + TextManager.instance.nameGold, btnOk);
            }
            else
            {
                PopupManager.Instance.HidePopup();
                btnOk = new ButtonOption();
                btnOk.ButtonName = TextManager.instance.btnDone;
                btnOk.ButtonOnClick = delegate ()
                {
                    PopupManager.Instance.HidePopup();
                };
                PopupManager.Instance.MessageBox(TextManager.instance.videoRewardMessage, TextManager.instance.messageAskDontEnough + TextManager.instance.nameDiamond, btnOk);
            }
        };
        btnCancel = new ButtonOption();
        btnCancel.ButtonName = TextManager.instance.btnCancel;
        btnCancel.ButtonOnClick = delegate ()
        {
            PopupManager.Instance.HidePopup();
        };
        string str;
        if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
        {
            str = " lấy ";
        }
        else
        {
            str = " get ";
        }
        PopupManager.Instance.MessageBox(TextManager.instance.videoRewardMessage, TextManager.instance.messageAskTrade + 500 + TextManager.instance.nameDiamond + str + "14000" + TextManager.instance.nameGold + "?", btnCancel, btnOk);
    }
    /// <summary>
    /// Plays the shared button sound with the same arguments the other popups pass to PlaySound.
    /// </summary>
    public void SoundListenFx()
    {
        Unicorn.SoundManager.Instance.PlaySound(Unicorn.SoundManager.Instance.button, true, 1.0f);

    }
    /// <summary>
    /// Copies three localized strings from TextManager. Each serialized Text must be assigned in
    /// the inspector, or showing the popup fails here.
    /// </summary>
    public void ChangeText()
    {
        txtTitle.text = TextManager.instance.chargingTitle;
        txtTitleCharge.text = TextManager.instance.chargingTitleName;
        txtTabPurchase.text = TextManager.instance.chargingTab;
    }
 }
