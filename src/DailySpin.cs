/*
 * Runs two reward wheels, a daily one and a mermaid one. A button handler starts a wheel, and
 * Update then advances it every frame until its speed drops to zero. Both wheels step the same
 * speed, timeSpin and rotationZ fields. DailySpinStick writes the slice under it into rewardColor
 * as the wheel turns. When a wheel stops, that color's reward is granted through CoinManager and
 * the wheel's accept button is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Unicorn;
using GoogleTrackLog;
using GameAnalyticsSDK;

public class DailySpin : ManualSingletonMono<DailySpin>
{
    public float speed;
    public float maxTimeSpin;

    public GameObject btnSpin;
    public GameObject btnSpin2;

    public RectTransform spinTrans;
    public RectTransform spinTrans2;
    public float speedUpPerFrame;
    public GameObject pnReward;
    public GameObject pnReward2;

    public string reward;
    public Text txtReward;
    public Text txtReward2;
    public GameObject btnAccept;
    public GameObject btnAccept2;

    public int[] idQuest;

    public string defaultText;
    /// <summary>
    /// Each flag gates its wheel's per-frame step in Update and is cleared once that wheel stops.
    /// </summary>
    private bool isSpinning;
    private bool isSpinning2;
    /// <summary>
    /// Accumulated wheel angle in degrees, always decreasing. It is applied to whichever wheel is
    /// moving and never reset by this class.
    /// </summary>
    private float rotationZ;
    private float timeSpin;


    /// <summary>
    /// Written by DailySpinStick triggers and read once, when a wheel's speed reaches zero.
    /// </summary>
    [HideInInspector]
    public COLORSPIN rewardColor;


    // Start is called before the first frame update
    void Start()
    {
        rotationZ = 0;
        isSpinning = false;
    }

    void Update()
    {
        if (isSpinning)
        {
            DailySpinControll();
        }
        if (isSpinning2)
        {
            MermaidSpinControll();
        }
    }

    /// <summary>
    /// Speed gains 3 per second from deltaTime. During the first half of maxTimeSpin it also gains
    /// speedUpPerFrame each frame, and afterwards it loses that much each frame. The wheel only
    /// stops if speedUpPerFrame exceeds 3 × deltaTime: at 60 fps with a step of 1, speed falls by
    /// about 0.95 per frame, so 700 reaches zero in roughly 740 frames.
    /// </summary>
    void DailySpinControll()
    {

        timeSpin += Time.deltaTime;
        speed += Time.deltaTime*3;
        if (timeSpin <= maxTimeSpin / 2)
        {
            speed += speedUpPerFrame;
            rotationZ -= Time.deltaTime * speed;
        }
        if (timeSpin > maxTimeSpin / 2)
        {
            speed -= speedUpPerFrame;
            rotationZ -= Time.deltaTime * speed;
        }
        // Clearing the flag first means the reward is granted once; this frame's rotation is still
        // applied below.
        if (speed <= 0f)
        {
            isSpinning = false;
            ShowDailySpinReward();
            btnAccept.SetActive(true);
        }

        spinTrans.rotation = Quaternion.Euler(0, 0, rotationZ);

    }
    /// <summary>
    /// Same speed curve as the daily wheel, driving the second wheel and its own flag.
    /// </summary>
    void MermaidSpinControll()
    {
        timeSpin += Time.deltaTime;
        speed += Time.deltaTime*3;
        if (timeSpin <= maxTimeSpin / 2)
        {
            speed += speedUpPerFrame;
            rotationZ -= Time.deltaTime * speed;
        }
        if (timeSpin > maxTimeSpin / 2)
        {
            speed -= speedUpPerFrame;
            rotationZ -= Time.deltaTime * speed;
        }
        if (speed <= 0f)
        {
            isSpinning2 = false;
            ShowMermaidSpinReward();
            btnAccept2.SetActive(true);
        }

        spinTrans2.rotation = Quaternion.Euler(0, 0, rotationZ);
    }
    /// <summary>
    /// All five colors pay coins, from 100 for yellow up to 500 for purple.
    /// </summary>
    void ShowMermaidSpinReward()
    {

        switch (rewardColor)
        {
            case COLORSPIN.PURPLE:
                txtReward2.text = "+500 VÀNG";
                CoinManager.Instance.AddCoins(500);
                break;
            case COLORSPIN.RED:
                txtReward2.text = "+300 VÀNG";
                CoinManager.Instance.AddCoins(300);
                break;
            case COLORSPIN.BLUE:
                txtReward2.text = "+200 VÀNG";
                CoinManager.Instance.AddCoins(200);
                break;
            case COLORSPIN.GREEN:
                txtReward2.text = "+150 VÀNG";
                CoinManager.Instance.AddCoins(150);
                break;
            case COLORSPIN.YELLOW:
                txtReward2.text = "+100 VÀNG";
                CoinManager.Instance.AddCoins(100);
                break;

        }

    }
    /// <summary>
    /// Only red, green and yellow are handled; blue or purple grants nothing and leaves txtReward
    /// unchanged.
    /// </summary>
    void ShowDailySpinReward()
    {

        switch (rewardColor)
        {

            case COLORSPIN.RED:
                txtReward.text = "+4 MẢNH BOSS";
                CoinManager.Instance.AddCracks(4);
                break;
            case COLORSPIN.GREEN:
                txtReward.text = "+30 GEMS";
                CoinManager.Instance.AddDiamons(30);
                break;
            case COLORSPIN.YELLOW:
                txtReward.text = "+5000 VÀNG";
                CoinManager.Instance.AddCoins(5000);
                break;
        }
    }


    /// <summary>
    /// The integer Random.Range excludes its max, so speed starts between 600 and 699. Resetting
    /// timeSpin restarts the speed-up half.
    /// </summary>
    public void btnDailySpinClicked()
    {
        isSpinning = true;
        speed = Random.Range(600, 700);
        timeSpin = 0;
    }
    public void btnMermaidSpinClicked()
    {
        isSpinning2 = true;
        speed = Random.Range(600, 700);
        timeSpin = 0;
    }
    /// <summary>
    /// Only the wheel's displayed angle is zeroed. rotationZ keeps its value, so the next spin
    /// resumes from the stored angle.
    /// </summary>
    public void ShowPanelReward()
    {
        
        spinTrans.rotation = Quaternion.Euler(0, 0, 0);
    }
    public void ShowPanelReward2()
    {

        spinTrans2.rotation = Quaternion.Euler(0, 0, 0);
    }

    public void ResetMermaidSpin()
    {
        spinTrans2.rotation = Quaternion.Euler(0, 0, 0);
        txtReward2.text = defaultText;
    }
    public void ResetDailySpin()
    {
        spinTrans.rotation = Quaternion.Euler(0, 0, 0);
        txtReward.text = defaultText;
    }
}
