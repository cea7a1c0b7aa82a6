/*
 * Maps the inspector-set numSMS to a phone number and a coin amount, then asks for confirmation in
 * a message box whose only button closes it.
 */
using UnityEngine;

public class SMSPopup : PopupBase
{
    public int numSMS;
    private int numCoin;
    private string phoneNumber;
   
	public override void OnCustomShow(object[] instantiateData)
    {
        base.OnCustomShow(instantiateData);
    }
    public override void OnCustomHide()
    {
        base.OnCustomHide();
    }
    public void ShowMessageBox()
    {
        // Values 0 to 7 pick a package; for example, 3 gives 500 coins. Any other value leaves
        // phoneNumber and numCoin as the previous call set them, or null and 0 on the first call.
        switch (numSMS)
        {
            case 0:
                phoneNumber = "8098";
                numCoin = 100;
                break;
            case 1:
                phoneNumber = "8198";
                numCoin = 200;
                break;
            case 2:
                phoneNumber = "8298";
                numCoin = 300;
                break;
            case 3:
                phoneNumber = "8398";
                numCoin = 500;
                break;
            case 4:
                phoneNumber = "8498";
                numCoin = 700;
                break;
            case 5:
                phoneNumber = "8598";
                numCoin = 900;
                break;
            case 6:
                phoneNumber = "8698";
                numCoin = 1100;
                break;
            case 7:
                phoneNumber = "8798";
                numCoin = 1300;
                break;
        }
        // The single button pops the top popup, which is the message box just shown.
        ButtonOption btnCancel = new ButtonOption();
        btnCancel.ButtonName = "Đóng";
        btnCancel.ButtonOnClick = () =>
        {
            PopupManager.Instance.HidePopup();
        };
        PopupManager.Instance.MessageBox("Thông Báo", "Bạn có chắc chắn mua coin với " + numCoin + " không?", btnCancel);
    }
}
