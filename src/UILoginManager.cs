/*
 * Runs the login screen. Start checks the network, then either reuses a token saved in PlayerPrefs
 * or shows the login form. The login and registration forms check their input locally and pass the
 * credentials to WebService.instance, which does the network requests. A saved token skips the
 * form: it is copied into WebService's user before GetMineGold, and that call's callback loads the
 * scene named in loadingScene. Alerts go through messageScript.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UILoginManager : MonoBehaviour
{
    public static UILoginManager instance;

    [Header("Authentication")]
    public string user;
    public string password;
    public string token;
    public string loadingScene;

    public GameObject loadingServer;

    [Header("Login Form")]
    public bool isLoging;
    public GameObject loginForm;

    public InputField inputPhoneLogin;
    public InputField inputPasswordLogin;

    [Header("Regist Form")]
    public GameObject registForm;
    public InputField inputPhoneRegist;
    public InputField inputPassRegist;
    public InputField inputPassConfirm;

    [Header("Start Form")]
    public GameObject startForm;
    public MessageAlert messageScript;

    /// <summary>
    /// PlayerPrefs key for the session token. Whether this key exists is the only thing that
    /// decides if PressStartGame skips the login form.
    /// </summary>
    string KEY_TOKEN = "key_token";

    /// <summary>
    /// Keeps a single instance. A second copy destroys its whole GameObject and returns before
    /// touching instance, so the first copy stays the one reachable through
    /// UILoginManager.instance.
    /// </summary>
    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
        }
    }

    private void Start()
    {

    }

    public void PressRegisterNewUser()
    {
        WebService.instance.RegistAccount(inputPhoneRegist.text, inputPassRegist.text,
            inputPassConfirm.text);
    }

    public void PressRegisterButton()
    {
        registForm.SetActive(true);
        inputPhoneRegist.text = string.Empty;
        inputPassRegist.text = string.Empty;
        inputPassConfirm.text = string.Empty;
    }

    public void PressStartGame()
    {

        // With no network the method stops here, before any PlayerPrefs or WebService access. The
        // alert's button quits the application; if messageScript is unassigned, only the log line
        // is written.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.LogError("no internet");
            if (messageScript != null)
            {
                messageScript.SetupInfo("Nhắc nhở", "Hiện tại mạng không được kết nối, vui lòng kết nối mạng để đăng nhập trò chơi!", "Đồng ý", () => { Application.Quit(); });
            }
            return;
        }

        if (PlayerPrefs.HasKey(KEY_TOKEN))
        {
            // The token is set before GetMineGold is called. The scene changes only when
            // GetMineGold invokes its callback.
            WebService.instance.user.token = PlayerPrefs.GetString(KEY_TOKEN);
            WebService.instance.GetMineGold(() => { LoadSplashScene(); });
            isLoging = false;
        }
        else
        {
            loginForm.SetActive(true);
            startForm.SetActive(false);
            inputPhoneLogin.text = string.Empty;
            inputPasswordLogin.text = string.Empty;
        }
    }

    public void LoadSplashScene()
    {
        SceneManager.LoadScene(loadingScene);
    }

    public void PressLogin()
    {
        // An empty phone or password field never reaches WebService. The alert object is activated
        // explicitly after its text is set.
        if (string.IsNullOrEmpty(inputPhoneLogin.text) || string.IsNullOrEmpty(inputPasswordLogin.text))
        {
            messageScript.SetupInfo("Nhắc nhở", "Thông tin đăng nhập không chính !", "Đã hiểu", null);
            messageScript.gameObject.SetActive(true);
            return;
        }
        WebService.instance.LoginGame(inputPhoneLogin.text, inputPasswordLogin.text);
    }

    public void ResetLoginForm()
    {
        inputPhoneLogin.text = string.Empty;
        inputPasswordLogin.text = string.Empty;
    }

    public void PressRegist()
    {
        // Checks run in order: phone length, both password fields non-empty, then equality. Any
        // failure returns without a message.
        bool checkPhone = CheckPhoneNumber();
        if (!checkPhone)
        {
            return;
        }
        if (string.IsNullOrEmpty(inputPassConfirm.text) || string.IsNullOrEmpty(inputPassRegist.text))
        {
            return;
        }
        bool checkPass = CheckPassword();
        if (checkPass)
        {
            PressRegisterNewUser();
        }
    }

    private bool CheckPhoneNumber()
    {
        // Only the length is tested. Any text of 10 or more characters passes, including
        // non-digits; 9 characters fails.
        char[] c = inputPhoneRegist.text.ToCharArray();
        if (c.Length < 10)
        {
            return false;
        }
        return true;
    }

    private bool CheckPassword()
    {
        // String.Equals(string) is an ordinal, case-sensitive comparison, so "Abc" and "abc" count
        // as a mismatch.
        if (inputPassRegist.text.Equals(inputPassConfirm.text))
        {
            return true;
        }
        return false;
    }

    public void SetupValueWhenUserRegist()
    {
        WebService.instance.ResetMineValueItem();
    }

    public void PressForgetPassword()
    {
        messageScript.SetupInfo("Nhắc nhở", "Bạn quên mất mật khẩu của trò chơi? Gửi ngay tin nhắn để lấy lại mật khẩu", "Gửi ngay!", () => { SendSMS("8079", "BG MK"); });
    }

    void SendSMS(string phoneNumber, string messageInfo)
    {
        // The number and body are inserted into an sms: URI and passed to Application.OpenURL.
        // Here they come from the callback set up in PressForgetPassword.
        string url = string.Format("sms:{0}?body={1}", phoneNumber, messageInfo);
        Application.OpenURL(url);
    }
}
