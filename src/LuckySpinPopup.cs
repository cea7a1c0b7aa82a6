/*
 * Runs a spin wheel popup. Pressing roll gives the wheel a random start speed, and Update turns it
 * while isSpinning is set. When the speed falls to zero, the popup closes and a message box grants
 * coins. The game stays paused through UIManager while the popup is shown. The coins granted come
 * from SpinButtonController.Instance.reward, not from the wheel's final angle.
 */
using UnityEngine;
using UnityEngine.UI;

public class LuckySpinPopup : PopupBase
{
	public float minRandomspeed;
	public float maxRandomSpeed;
	public float time;
	public float speedUpPerFrame;
	public float speedDownPerFrame;

	public Transform spinTrans;
	public Button spinButton;

	private float timeSpin;
	/// <summary>
	/// Kept across spins, so each spin starts from the angle where the last one stopped.
	/// </summary>
	private float rotationZ;
	private bool isSpinning;
	private float speed;

	private ButtonOption okBtn;
	void Update()
	{
		if(isSpinning)
		{
			SpinControll();
		}
	}
	public override void OnCustomShow(object[] instantiateData)
	{
		UIManager.Instance.isPaused = true;
		spinButton.enabled = true;
	}
	public override void OnCustomHide()
	{
		UIManager.Instance.isPaused = false;
		base.OnCustomHide();
	}
	public void PressCancel()
	{
		Unicorn.SoundManager.Instance.PlaySound(Unicorn.SoundManager.Instance.button, true, 1f);
		PopupManager.Instance.HidePopup();
	}

	public void PressRollSpin()
	{
		Unicorn.SoundManager.Instance.PlaySound(Unicorn.SoundManager.Instance.button, true, 1f);
		isSpinning = true;
		speed = Random.Range(minRandomspeed, maxRandomSpeed);
		// Disabling the button stops a second press from resetting speed and timeSpin mid-spin.
		spinButton.enabled = false;
		timeSpin = 0;
	}

	/// <summary>
	/// For the first `time` seconds the speed grows by speedUpPerFrame each frame, then drops by
	/// speedDownPerFrame each frame. Both steps are per frame, so the spin length depends on frame
	/// rate. Example: a start speed of 300 with +2 over 60 frames reaches 420, and -3 per frame
	/// then stops it after 140 frames.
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

		if(speed <= 0f)
		{
			isSpinning = false;
			GetReward();
		}

		spinTrans.rotation = Quaternion.Euler(0f, 0f, rotationZ);
	}
    private void GetReward()
    {
        Debug.Log("Get rewar");
        okBtn = new ButtonOption();
        okBtn.ButtonName = "Đóng";
        okBtn.ButtonOnClick = () =>
        {
            PopupManager.Instance.HidePopup();
			UIManager.Instance.UpdateCoin();
        };
        // Hides the spin popup before showing the reward box, so the box's close button later pops
        // the box itself.
        PopupManager.Instance.HidePopup();
        switch (SpinButtonController.Instance.reward)
        {
            case REWARD.Lucky0:
                PopupManager.Instance.MessageBox("Phần Thưởng", "Bạn Nhận Được 50 Vàng", okBtn);
				Unicorn.CoinManager.Instance.AddCoins(50);
				UIManager.Instance.coinTxt.text = Unicorn.CoinManager.Instance.Coins.ToString();
                break;
            case REWARD.Lucky1:
                PopupManager.Instance.MessageBox("Phần Thưởng", "Bạn Nhận Được 150 Vàng", okBtn);
				Unicorn.CoinManager.Instance.AddCoins(150);
				UIManager.Instance.coinTxt.text = Unicorn.CoinManager.Instance.Coins.ToString();
                break;
			case REWARD.Lucky2:
                PopupManager.Instance.MessageBox("Phần Thưởng", "Bạn Nhận Được 200 Vàng", okBtn);
				Unicorn.CoinManager.Instance.AddCoins(200);
				UIManager.Instance.coinTxt.text = Unicorn.CoinManager.Instance.Coins.ToString();
                break;
			case REWARD.Lucky3:
                PopupManager.Instance.MessageBox("Phần Thưởng", "Bạn Nhận Được 300 Vàng", okBtn);
				Unicorn.CoinManager.Instance.AddCoins(300);
				UIManager.Instance.coinTxt.text = Unicorn.CoinManager.Instance.Coins.ToString();
                break;
			case REWARD.Lucky4:
                PopupManager.Instance.MessageBox("Phần Thưởng", "Bạn Nhận Được 500 Vàng", okBtn);
				Unicorn.CoinManager.Instance.AddCoins(500);
				UIManager.Instance.coinTxt.text = Unicorn.CoinManager.Instance.Coins.ToString();
                break;

        }
    }
}
