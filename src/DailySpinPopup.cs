/*
 * Drives a daily prize wheel. A ticket count held in FishManager's task system is spent to spin,
 * the wheel accelerates and then decelerates frame by frame, and when it stops the prize in
 * SpinButtonController is granted and announced. Update also mirrors FishManager's countdown:
 * while stop is false it shows the remaining minutes and seconds. Once stop is true and typeSpin
 * is add, it grants one ticket and switches typeSpin to done so the grant happens once. The game
 * is paused while the popup is open and unpaused when it is closed or a prize box is dismissed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DailySpinPopup : PopupBase
{
    [SerializeField]
    private Text txtCloseBtn;
    [SerializeField]
    private Text txtTiming;
    /// <summary>
    /// Displays the countdown as mm:ss, or 00:00 when no countdown is shown.
    /// </summary>
    public Text txtNumCountDown;
    public Text txtTicket;
    /// <summary>
    /// Bounds for the random starting speed, in degrees per second, since the Euler angle changes
    /// by speed times deltaTime.
    /// </summary>
    public float minRandomspeed;
    public float maxRandomSpeed;
    /// <summary>
    /// Seconds of acceleration; once the spin has run longer than this, the wheel slows down.
    /// </summary>
    public float time;
    /// <summary>
    /// Both rates are applied once per frame and are not scaled by deltaTime, so how long a spin
    /// lasts depends on frame rate.
    /// </summary>
    public float speedUpPerFrame;
    public float speedDownPerFrame;
    public Transform spinTrans;
    public Button spinButton;
    private float timeSpin;
    /// <summary>
    /// Accumulated Z angle in degrees. It is never reset, so each spin starts from where the
    /// previous one stopped.
    /// </summary>
    private float rotationZ;
    private bool isSpinning;
    private float speed;
    private string timeCount;
    private bool isAdded;
    /// <summary>
    /// Runs every frame even when no spin is active, so the countdown label keeps updating while
    /// the popup is open.
    /// </summary>
    void Update()
    {
        if (isSpinning)
        {
            SpinControll();
        }

        if (!FishManager.Instance.stop)
        {
            timeCount = string.Empty;
            // Pads each part to two digits. For example, minuteSpin 5 and secondSpin 7 give
            // "05:07", and minuteSpin 12 and secondSpin 30 give "12:30".
            if (FishManager.Instance.minuteSpin < 10)
            {
                timeCount = timeCount + "0" + FishManager.Instance.minuteSpin + ":";
            }
            else
            {
                timeCount = timeCount + FishManager.Instance.minuteSpin + ":";
            }
            if (FishManager.Instance.secondSpin < 10)
            {
                timeCount = timeCount + "0" + FishManager.Instance.secondSpin;
            }
            else
            {
                timeCount = timeCount + FishManager.Instance.secondSpin;
            }
            txtNumCountDown.text = timeCount;
            isAdded = false;
        }
        else
        {
            // Grants one ticket when the countdown has finished. Setting typeSpin to done right
            // afterwards stops later frames, where stop is still true, from adding more.
            if (FishManager.Instance.typeSpin == type.add)
            {
                FishManager.Instance.taskSystem.numDailyGift = FishManager.Instance.taskSystem.numDailyGift + 1;
                FishManager.Instance.SaveAllTask();
                LoadTicket();
                FishManager.Instance.typeSpin = type.done;
                txtNumCountDown.text = "00:00";
            }
        }
    }
    /// <summary>
    /// Does not call the base show. It re-enables the spin button that a previous spin disabled and
    /// pauses the game through UIManager.
    /// </summary>
    public override void OnCustomShow(object[] instantiateData)
    {
        spinButton.enabled = true;
        UIManager.Instance.isPaused = true;
        txtNumCountDown.text = "00:00";
        // English has its own close label and button sprite; every other language uses the
        // Vietnamese ones.
        if (LanguageManager.instance.language == LANGUAGE.ENGLISH)
        {
            txtCloseBtn.text = "Cancel";
            spinButton.GetComponent<Image>().sprite = SpriteManager.Instance.spinE;
        }
        else
        {
            txtCloseBtn.text = "Đóng";
            spinButton.GetComponent<Image>().sprite = SpriteManager.Instance.spinV;
        }
        LoadTicket();
    }
    /// <summary>
    /// Unpauses after hiding, undoing the pause set on show.
    /// </summary>
    public void PressCancel()
    {
        Unicorn.SoundManager.Instance.PlaySound(Unicorn.SoundManager.Instance.button, true, 1.0f);

        PopupManager.Instance.HidePopup();
        UIManager.Instance.isPaused = false;
    }
    /// <summary>
    /// The ticket is removed and saved as soon as the spin starts, before the prize is known.
    /// </summary>
    public void PressRollSpin()
    {
        Unicorn.SoundManager.Instance.PlaySound(Unicorn.SoundManager.Instance.button, true, 1.0f);
        if (FishManager.Instance.taskSystem.numDailyGift > 0)
        {
            isSpinning = true;
            // Random.Range on floats can return either bound, so the start speed lies in
            // [minRandomspeed, maxRandomSpeed].
            speed = UnityEngine.Random.Range(minRandomspeed, maxRandomSpeed);
            timeSpin = 0;
            // Disabling the button blocks a second spin while this one runs.
            spinButton.enabled = false;
            FishManager.Instance.taskSystem.numDailyGift--;
            FishManager.Instance.SaveAllTask();
        }
        else
        {
            // With no tickets the wheel does not move; only a notice with a close button is shown.
            ButtonOption btnAccept = new ButtonOption();
            if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
            {
                btnAccept.ButtonName = "Đóng";
            }
            else
            {
                btnAccept.ButtonName = "Cancel";
            }
            btnAccept.ButtonOnClick = delegate ()
            {
                PopupManager.Instance.HidePopup();                  
            };
            if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
            {
                PopupManager.Instance.MessageBox("Phần Thưởng", "Bạn đã hết lượt quay hôm nay.", btnAccept);
            }
            else
            {
                PopupManager.Instance.MessageBox("Announcement", "You don't have enough ticket", btnAccept);
            }
        }
    }
    /// <summary>
    /// Shows the ticket count. English has its own prefix, and every other language uses the
    /// Vietnamese one.
    /// </summary>
    public void LoadTicket()
    {
        if (LanguageManager.instance.language == LANGUAGE.ENGLISH)
        {
            txtTicket.text = "Ticket : " + FishManager.Instance.taskSystem.numDailyGift;
        }
        else
        {
            txtTicket.text = "Lượt quay : " + FishManager.Instance.taskSystem.numDailyGift;
        }
    }
    /// <summary>
    /// Chooses the phase by elapsed spin time. Up to time seconds the speed rises by
    /// speedUpPerFrame each frame; after that it falls by speedDownPerFrame each frame, and the
    /// angle decreases by deltaTime times speed. For example, a start speed of 300 with
    /// speedUpPerFrame 5 reaches 900 after 120 frames, and with speedDownPerFrame 10 it takes 90
    /// more frames to reach zero.
    /// </summary>
    private void SpinControll()
    {
        timeSpin += Time.deltaTime;

        if (timeSpin <= time)
        {
            speed += speedUpPerFrame;
            rotationZ -= Time.deltaTime * speed;
        }

        if (timeSpin > time)
        {
            speed -= speedDownPerFrame;
            rotationZ -= Time.deltaTime * speed;
        }

        // The spin ends on the first frame where speed is zero or below. isSpinning is cleared
        // before GetReward so Update stops stepping the wheel, but the rotation below is still
        // applied on this frame.
        if (speed <= 0)
        {
            isSpinning = false;
            GetReward();
        }

        spinTrans.rotation = Quaternion.Euler(0, 0, rotationZ);
    }
    /// <summary>
    /// Forwards to AdmobManager.instance.UnityAdsShowVideo; this class grants nothing for watching.
    /// </summary>
    public void ShowUnityAds()
    {
        AdmobManager.instance.UnityAdsShowVideo();
    }

    /// <summary>
    /// Reads the prize from SpinButtonController.Instance.reward. A value outside Daily0 to Daily9
    /// opens no box and grants nothing.
    /// </summary>
    private void GetReward()
    {
        // One button and callback serve every prize. The callback saves tasks, refreshes coins and
        // unpauses, so the game stays paused until the prize box is dismissed.
        ButtonOption btnAccept = new ButtonOption();
        btnAccept.ButtonName = "Đóng";
        btnAccept.ButtonOnClick = delegate ()
        {
            PopupManager.Instance.HidePopup();
            FishManager.Instance.SaveAllTask();
            UIManager.Instance.UpdateCoin();
            UIManager.Instance.isPaused = false;

        };
        // Hides the currently shown popup before the prize box opens.
        PopupManager.Instance.HidePopup();
        switch (SpinButtonController.Instance.reward)
        {
            case REWARD.Daily0:
                if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
                {
                    PopupManager.Instance.MessageBox("Phần Thưởng", "Bạn Nhận Được 1 Mảnh Hồn BOSS", btnAccept);
                }
                else
                {
                    PopupManager.Instance.MessageBox("Gift", "You have got 1 crack boss ", btnAccept);
                }
                // Each case grants the prize through CoinManager, then writes the new total
                // straight into the matching UIManager label for cracks, coins or diamonds.
                Unicorn.CoinManager.Instance.AddCracks(1);
                UIManager.Instance.crackTxt.text = Unicorn.CoinManager.Instance.Cracks.ToString();
                break;

            case REWARD.Daily1:
                if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
                {
                    PopupManager.Instance.MessageBox("Phần Thưởng", "Bạn Nhận Được 1000 gold", btnAccept);
                }
                else
                {
                    PopupManager.Instance.MessageBox("Gift", "You have got 1000 gold", btnAccept);
                }
                Unicorn.CoinManager.Instance.AddCoins(1000);
                UIManager.Instance.coinTxt.text = Unicorn.CoinManager.Instance.Coins.ToString();
                break;

            case REWARD.Daily2:
                if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
                {
                    PopupManager.Instance.MessageBox("Phần Thưởng", "Bạn Nhận Được 10000 gold", btnAccept);
                }
                else
                {
                    PopupManager.Instance.MessageBox("Gift", "You have got 10000 gold", btnAccept);
                }
                Unicorn.CoinManager.Instance.AddCoins(10000);
                UIManager.Instance.coinTxt.text = Unicorn.CoinManager.Instance.Coins.ToString();
                break;

            case REWARD.Daily3:
                if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
                {
                    PopupManager.Instance.MessageBox("Phần Thưởng", "Bạn Nhận Được 2 Mảnh Hồn BOSS", btnAccept);
                }
                else
                {
                    PopupManager.Instance.MessageBox("Gift", "You have got 2 crack boss", btnAccept);
                }
                Unicorn.CoinManager.Instance.AddCracks(2);
                UIManager.Instance.crackTxt.text = Unicorn.CoinManager.Instance.Cracks.ToString();
                break;

            case REWARD.Daily4:
                if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
                {
                    PopupManager.Instance.MessageBox("Phần Thưởng", "Bạn Nhận Được 2000 Vàng", btnAccept);
                }
                else
                {
                    PopupManager.Instance.MessageBox("Gift", "You have got 2000 gold", btnAccept);
                }
                Unicorn.CoinManager.Instance.AddCoins(2000);
                UIManager.Instance.coinTxt.text = Unicorn.CoinManager.Instance.Coins.ToString();
                break;

            case REWARD.Daily5:
                if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
                {
                    PopupManager.Instance.MessageBox("Phần Thưởng", "Bạn Nhận Được 10 Kim Cương", btnAccept);
                }
                else
                {
                    PopupManager.Instance.MessageBox("Gift", "You have got 10 diamond", btnAccept);
                }
                Unicorn.CoinManager.Instance.AddDiamons(10);
                UIManager.Instance.diamonTxt.text = Unicorn.CoinManager.Instance.Diamons.ToString();
                break;

            case REWARD.Daily6:
                if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
                {
                    PopupManager.Instance.MessageBox("Phần Thưởng", "Bạn Nhận Được 500 gold", btnAccept);
                }
                else
                {
                    PopupManager.Instance.MessageBox("Gift", "You have got 500 gold", btnAccept);
                }
                Unicorn.CoinManager.Instance.AddCoins(500);
                UIManager.Instance.coinTxt.text = Unicorn.CoinManager.Instance.Coins.ToString();
                break;

            case REWARD.Daily7:
                if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
                {
                    PopupManager.Instance.MessageBox("Phần Thưởng", "Bạn Nhận Được 30 diamond", btnAccept);
                }
                else
                {
                    PopupManager.Instance.MessageBox("Gift", "You have got 30 diamond", btnAccept);
                }
                Unicorn.CoinManager.Instance.AddDiamons(30);
                UIManager.Instance.diamonTxt.text = Unicorn.CoinManager.Instance.Diamons.ToString();
                break;

            case REWARD.Daily8:
                if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
                {
                    PopupManager.Instance.MessageBox("Phần Thưởng", "Bạn Nhận Được 3 Mảnh Hồn BOSS", btnAccept);
                }
                else
                {
                    PopupManager.Instance.MessageBox("Gift", "You have got 3 crack boss", btnAccept);
                }
                Unicorn.CoinManager.Instance.AddCracks(3);
                UIManager.Instance.crackTxt.text = Unicorn.CoinManager.Instance.Cracks.ToString();
                break;

            case REWARD.Daily9:
                if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
                {
                    PopupManager.Instance.MessageBox("Phần Thưởng", "Bạn Nhận Được 5000 gold", btnAccept);
                }
                else
                {
                    PopupManager.Instance.MessageBox("Gift", "You have got 5000 gold", btnAccept);
                }
                Unicorn.CoinManager.Instance.AddCoins(5000);
                UIManager.Instance.coinTxt.text = Unicorn.CoinManager.Instance.Coins.ToString();
                break;
        }

        // When the last ticket has been spent, clears FishManager.stop and sets timeSpinDaily to
        // 3600, so Update switches back to showing the countdown fields.
        if (FishManager.Instance.taskSystem.numDailyGift == 0)
        {
            FishManager.Instance.stop = false;
            FishManager.Instance.timeSpinDaily = 3600;
        }
        // Refreshes the ticket label after the ticket spent in PressRollSpin.
        LoadTicket();
    }
}
