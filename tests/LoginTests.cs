// Jobs 1-4: the title/login scene against the game server stand-in.
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using UnityEngine;
using Xunit;

// The game server as a second client sees it: my-gold read and changed with a token.
static class ServerValues
{
    /// <summary>
    /// One client serves every helper here, and Send is the synchronous HttpClient call, so each
    /// helper blocks the test thread until the server has answered.
    /// </summary>
    static readonly HttpClient client = new HttpClient();

    /// <summary>
    /// Sends the token raw in the Authorization header, with no scheme prefix, and returns the
    /// parsed root object; callers pick a property such as "gold", "diamond" or "crack" from it.
    /// </summary>
    public static JsonElement Values(string url, string token)
    {
        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url + "/api/user/my-gold");
        request.Headers.TryAddWithoutValidation("Authorization", token);
        return JsonDocument.Parse(client.Send(request).Content.ReadAsStringAsync().Result).RootElement;
    }

    // Waits a little for requests the game sent without waiting for their answer.
    public static int Read(string url, string token, string type, int expected)
    {
        int value = 0;
        // Polls at most 50 times with a 50 ms sleep between reads, about 2.5 s in all, and stops
        // as soon as the value equals expected. Because the assignment sits inside the condition,
        // value always holds the latest read, so on a timeout the caller's Assert.Equal reports
        // the real number rather than zero.
        for (int i = 0; i < 50 && (value = Values(url, token).GetProperty(type).GetInt32()) != expected; i++) Thread.Sleep(50);
        return value;
    }

    /// <summary>
    /// Raises gold for the token's account directly on the server, as another client would, so a
    /// test can change server values behind the game's back; EnsureSuccessStatusCode turns a
    /// refused request into an exception.
    /// </summary>
    public static void Add(string url, string token, int gold)
    {
        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url + "/api/user/my-gold")
        {
            Content = new StringContent("action=increase&value=" + gold + "&type=gold", System.Text.Encoding.UTF8, "application/x-www-form-urlencoded"),
        };
        request.Headers.TryAddWithoutValidation("Authorization", token);
        client.Send(request).EnsureSuccessStatusCode();
    }
}

public class LoginTests : GameTest
{
    /// <summary>
    /// xUnit builds a new instance for every fact, so each test gets its own ten-character phone,
    /// "09" plus eight random digits. This keeps registrations from different tests apart on the
    /// one shared server.
    /// </summary>
    readonly string phone = "09" + new System.Random().Next(10000000, 99999999);

    /// <summary>
    /// Stops at CreateButton and leaves the resulting alert open, so callers read its text first
    /// and then click AlertButton themselves.
    /// </summary>
    void Register(string pass = "pass1")
    {
        Run("click StartButton", "click RegisterButton", "type inputPhoneRegist " + phone, "type inputPassRegist " + pass,
            "type inputPassConfirm " + pass, "click CreateButton");
    }

    [Fact]
    public void SavedTokenReadsTheServerGoldAndLoadsTheGameScene()
    {
        LogIn();
        // Changes the gold only on the server, and Start then forgets everything except
        // PlayerPrefs. The 1234 checked below can therefore only come from the game reading the
        // server with the saved token.
        ServerValues.Add(ServerUrl, PlayerPrefs.GetString("key_token"), 1234);
        Start();
        Run("click StartButton");
        Assert.Contains("scene: Game", Output);
        Assert.Equal(1234, WebService.instance.myValue.gold);
    }

    [Fact]
    public void NoTokenOrAnUnknownOneShowsTheLoginForm()
    {
        Run("click StartButton");
        Assert.True(UILoginManager.instance.loginForm.activeSelf);
        Assert.False(UILoginManager.instance.startForm.activeSelf);

        // A token the server does not know must act like no token at all: the login form stays up
        // and the game scene is never loaded.
        PlayerPrefs.SetString("key_token", "UNKNOWN");
        Start();
        Run("click StartButton", "wait 0.1");
        Assert.DoesNotContain("scene: Game", Output);
        Assert.True(UILoginManager.instance.loginForm.activeSelf);
        Assert.False(UILoginManager.instance.startForm.activeSelf);
    }

    [Fact]
    public void OfflineStartShowsTheNoConnectionAlertWhoseButtonQuits()
    {
        LogIn();
        Start();
        // "offline" and "online" toggle the host's simulated network. After the alert's button is
        // clicked, the later start must still not reach the game scene, even with the network
        // back.
        Run("offline", "click StartButton");
        Assert.Contains("txtContent: Hiện tại mạng không được kết nối, vui lòng kết nối mạng để đăng nhập trò chơi!", Output);
        Run("click AlertButton", "online", "click StartButton", "wait 1");
        Assert.DoesNotContain("scene: Game", Output);
    }

    [Fact]
    public void LogInSavesTheTokenAndLoadsTheGameScene()
    {
        LogIn();
        Assert.Contains("scene: Game", Output);
        Assert.False(string.IsNullOrEmpty(PlayerPrefs.GetString("key_token")));
        // The token in PlayerPrefs must equal the one held in memory, not just be non-empty.
        Assert.Equal(WebService.instance.user.token, PlayerPrefs.GetString("key_token"));
    }

    [Fact]
    public void WrongPasswordOrAnEmptyFieldShowsAnAlert()
    {
        Register();
        // Register leaves the registered phone and password in the login form, as the next test
        // asserts, so only the password is overwritten here with a wrong one.
        Run("click AlertButton", "type inputPasswordLogin wrong", "click LoginButton", "wait 0.1");
        string output = Output;
        Assert.Contains("txtContent: Your phone or password is wrong. Check it again.", output);
        Assert.DoesNotContain("scene: Game", output);
        // A failed login must not write any token, so the key must not exist at all.
        Assert.False(PlayerPrefs.HasKey("key_token"));

        Run("click AlertButton", "type inputPhoneLogin " + phone, "click LoginButton", "wait 0.1");
        output = Output;
        Assert.Contains("txtContent: Thông tin đăng nhập không chính !", output);
        Assert.DoesNotContain("scene: Game", output);
    }

    [Fact]
    public void RegisterMakesTheAccountAndFillsTheLoginFormButNotForATakenPhone()
    {
        Register();
        Assert.Contains("txtContent: Your account has created", Output);
        Assert.True(UILoginManager.instance.loginForm.activeSelf);
        Assert.False(UILoginManager.instance.registForm.activeSelf);
        Assert.Equal(phone, UILoginManager.instance.inputPhoneLogin.text);
        Assert.Equal("pass1", UILoginManager.instance.inputPasswordLogin.text);

        Run("click AlertButton");
        // Same phone with a new password: the server must refuse it, and the failed login with
        // "other" below shows the first password was kept.
        Register("other");
        string output = Output;
        Assert.Contains("txtContent: Your phone is existed. Please use another phone number", output);
        Run("click AlertButton", "type inputPhoneLogin " + phone, "type inputPasswordLogin other", "click LoginButton", "wait 0.1");
        Assert.DoesNotContain("scene: Game", Output);

        Run("click AlertButton", "click RegisterButton", "type inputPhoneRegist 123", "type inputPassRegist pass1", "type inputPassConfirm pass1", "click CreateButton", "wait 0.1");
        // Both the "created" and the "existed" alert texts contain "account", so its absence means
        // a three-digit phone got no server answer at all, and the register form stays open.
        Assert.DoesNotContain("account", Output);
        Assert.True(UILoginManager.instance.registForm.activeSelf);
    }

    [Fact]
    public void ForgotPasswordAlertButtonOpensTheSmsAddress()
    {
        Run("click StartButton", "click ForgotButton");
        Assert.Contains("txtContent: Bạn quên mất mật khẩu của trò chơi? Gửi ngay tin nhắn để lấy lại mật khẩu", Output);
        Run("click AlertButton");
        // The alert's button is expected to print the open-URL line rather than just close the
        // alert.
        Assert.Contains("open URL: sms:8079?body=BG MK", Output);
    }
}
