/*
 * Keeps one persistent client for the game's backend: it logs in and registers users, reads the
 * player's gold, crack and diamond balance, and posts increases to it. Login (LoginGame, then
 * WaitForWWW) stores the returned UserWeb, whose token the balance reads and increase posts send
 * as the Authorization header; GetMineGold then fills myValue and, on success, loads the splash
 * scene. Balance reads are blocking HttpWebRequest calls, while increases go out as form posts
 * (POST, PostAllValue) or JSON posts (PushValueForUser, Post). Feedback goes through
 * UILoginManager and its message box, and local totals through CoinManager and UIManager. On
 * pause, resume or quit, SaveAllMyValue sends the three amount fields as increases.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Unicorn;
using System.Text;
using System.IO;
using System.Net;

public class WebService : MonoBehaviour {

    /// <summary>
    /// Set by the first instance to wake; later copies destroy themselves in Awake.
    /// </summary>
    public static WebService instance;
    /// <summary>
    /// Filled from the login response by WaitForWWW. Its token goes out as the Authorization header
    /// on every balance read and increase.
    /// </summary>
    public UserWeb user;
    /// <summary>
    /// Balance from the last GetMineGold or ResetMineValueItem read, replaced whole each time;
    /// WaitForRequest adds to it after a successful POST.
    /// </summary>
    public MyValue myValue;
    /// <summary>
    /// Written only by GetTempValue, so a balance can be read without replacing myValue.
    /// </summary>
    public MyValue tempValue;
    /// <summary>
    /// Taken from UILoginManager the first time a login failure needs it, then reused.
    /// </summary>
    MessageAlert messageScript;

    /// <summary>
    /// Serialized, so values set on the scene object replace these initializers. mineGold serves
    /// both the GET balance reads and the increase posts.
    /// </summary>
    [SerializeField]
    string login = "http://api.backend.example/login";
    [SerializeField]
    string mineGold = "http://api.backend.example/api/user/my-gold";
    [SerializeField]
    string regist = "http://api.backend.example/register";
    /// <summary>
    /// Form fields and extra headers of the latest form post. Each request assigns fresh
    /// dictionaries instead of clearing them, which keeps the one captured by a running
    /// WaitForRequest intact.
    /// </summary>
    Dictionary<string, string> head = new Dictionary<string, string>();
    Dictionary<string, string> head2 = new Dictionary<string, string>();
    /// <summary>
    /// PlayerPrefs keys for the saved token and for the username from the last successful login.
    /// </summary>
    string KEY_TOKEN = "key_token";
    string KEY_PHONE = "key_phone";
    
    /// <summary>
    /// Keeps a single instance across scene loads: a second copy destroys its own GameObject, so
    /// the first one's user and myValue survive.
    /// </summary>
    private void Awake()
    {
        if(instance != null && instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>
    /// False until the first focus gain, so the focus event at startup doesn't trigger a balance
    /// read.
    /// </summary>
    bool isInitialFocus;
    void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
        }
        else if (isInitialFocus)
        {
            // An empty token means no login has completed yet, so there is nothing to refresh.
            if (string.IsNullOrEmpty(user.token))
            {
                return;
            }
            // Runs synchronously, so the frame blocks until the server answers.
            GetMineGold();
        }
        // Once true it stays true; losing focus never resets it.
        isInitialFocus = isInitialFocus || focus;
    }

    /// <summary>
    /// The argument is ignored, so the amounts are sent both when the app pauses and when it
    /// resumes.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        SaveAllMyValue();
    }
	void OnApplicationQuit () {
        SaveAllMyValue();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
        }
        else if (Input.GetKeyDown(KeyCode.O))
        {
        }
        else if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.I))
        {
            head2 = new Dictionary<string, string>();
            head = new Dictionary<string, string>();
            head2.Add("Authorization", user.token);
            head.Add("action", "increase");
            head.Add("value", "8000000");
            head.Add("type", "gold");
            POST(mineGold, head, head2);
        }
        else if (Input.GetKeyDown(KeyCode.Q))
        {
        }
    }
    

    /// <summary>
    /// Builds the fields (action, value as text, type) and the token header, then hands them to
    /// PostAllValue. Example: ("increase", 50, "gold") posts action=increase, value=50, type=gold.
    /// </summary>
    public void IncreaseMyValue(string action, int value, string type)
    {
        head2 = new Dictionary<string, string>();
        head = new Dictionary<string, string>();
        head2.Add("Authorization", user.token);
        head.Add("action", action);
        head.Add("value", value.ToString());
        head.Add("type", type);
        PostAllValue(mineGold, head, head2);
    }
    
    /// <summary>
    /// Sends one increase per currency from the three amount fields, zero amounts included. Nothing
    /// here resets the fields, so the same amounts go out on every call.
    /// </summary>
    public void SaveAllMyValue()
    { 
        IncreaseMyValue("increase", amountAddCoin, "gold");
        IncreaseMyValue("increase", amountAddDiamond, "diamond");
        IncreaseMyValue("increase", amoundAddCrack, "crack");
    }

    /// <summary>
    /// Uses the same form encoding as POST, but no coroutine waits on the request: the WWW starts
    /// sending when it is constructed and its response isn't read here, so myValue and CoinManager
    /// stay unchanged unless the caller waits on the returned object.
    /// </summary>
    public WWW PostAllValue(string url, Dictionary<string, string> post, Dictionary<string, string> Headers)
    {
        WWWForm form = new WWWForm();

        foreach (KeyValuePair<string, string> post_arg in post)
        {
            form.AddField(post_arg.Key, post_arg.Value);
        }

        // form.headers supplies the form's own Content-Type. Caller headers are written over it by
        // key, so a caller header with the same name wins.
        byte[] rawData = form.data;
        Dictionary<string, string> headers = form.headers;

        foreach (KeyValuePair<string, string> post_arg in Headers)
        {
            headers[post_arg.Key] = post_arg.Value;
        }
        WWW www = new WWW(url, rawData, headers);
        return www;
    }

    /// <summary>
    /// PlayerPrefs returns an empty string when no token was ever saved.
    /// </summary>
    public string GetTokenLoginPrefs()
    {
        return PlayerPrefs.GetString(KEY_TOKEN);
    }


    /// <summary>
    /// Returns true as soon as c is found; a null text throws. Example: ("a@b", '@') matches at
    /// index 1 and returns true, while ("ab", '@') scans both chars and returns false.
    /// </summary>
    public bool CheckCharacter(string text,char c)
    {
        char[] charArray = text.ToCharArray();

        for (int i = 0; i < text.Length; i++)
        {
            if (charArray[i].Equals(c))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Posts the JSON body with an explicit UTF-8 Content-Type; passing bytes makes WWW send a
    /// POST. GetRegist handles the answer.
    /// </summary>
    public void RegistAccount(string name,string pass,string pass2)
    {
        try
        {
            string json = JsonUtility.ToJson(new RegistObj { username = name, password = pass, password2 = pass2 });
           
            Dictionary<string, string> postMessage = new Dictionary<string, string>();
            postMessage.Add("Content-Type", "application/json;charset=UTF-8");
            byte[] test = Encoding.UTF8.GetBytes(json.ToCharArray());
            
            
            WWW www = new WWW(regist, test,postMessage);
            StartCoroutine(GetRegist(www, name, pass,pass2));
        }
        catch (UnityException e)
        {
            Debug.Log(e.Message);
        }
    }
    /// <summary>
    /// Posts the credentials as JSON; WaitForWWW stores the result, then runs the balance read and
    /// the scene load.
    /// </summary>
    public void LoginGame(string phone,string pass)
    {
        try
        {
            string json = JsonUtility.ToJson(new Authen{username=phone,password=pass});
            Dictionary<string, string> postMessage = new Dictionary<string, string>();
            postMessage.Add("Content-Type", "application/json");
            byte[] test = Encoding.UTF8.GetBytes(json.ToCharArray());

            WWW www = new WWW(login,test, postMessage);
            StartCoroutine(WaitForWWW(www));
        }
        catch (UnityException e)
        {
            Debug.Log(e.Message);
        }
    }

    /// <summary>
    /// Encodes post as form fields, merges Headers over the form's own headers, and starts
    /// WaitForRequest, which applies the increase locally once the server accepts it. post must
    /// contain "type" and a numeric "value", or WaitForRequest throws on success.
    /// </summary>
    public WWW POST(string url, Dictionary<string, string> post, Dictionary<string, string> Headers)
    {
        WWWForm form = new WWWForm();

        foreach (KeyValuePair<string, string> post_arg in post)
        {
            form.AddField(post_arg.Key, post_arg.Value);
        }
        byte[] rawData = form.data;
        Dictionary<string, string> headers = form.headers;

        foreach (KeyValuePair<string, string> post_arg in Headers)
        {
            headers[post_arg.Key] = post_arg.Value;
        }
        WWW www = new WWW(url, rawData, headers);
        
        StartCoroutine(WaitForRequest(www));
        return www;
    }
    /// <summary>
    /// On success, adds the posted value to the matching myValue total and to CoinManager, then
    /// refreshes the coin display if a UIManager exists. Any type other than gold or crack counts
    /// as diamond. Example: type=crack, value=25 adds 25 to myValue.crack and passes 25 to
    /// AddCracks.
    /// </summary>
    IEnumerator WaitForRequest(WWW www, Action<object> Callback = null, bool isTexture = false)
    {
        // This line runs synchronously when POST starts the coroutine, so it captures the
        // dictionary that was just built; later requests assign new dictionaries and leave this
        // one alone.
        Dictionary<string, string> head = this.head; // the fields this request posted
        yield return www;
        string txt = string.Empty;
        if (www.error == null)
        {
            txt = www.text;
            Debug.LogError(txt);
            if (head["type"].Equals("gold"))
            {
                myValue.gold += int.Parse(head["value"]);
                CoinManager.Instance.AddCoins(int.Parse(head["value"]));
            }
            else if (head["type"].Equals("crack"))
            {
                myValue.crack += int.Parse(head["value"]);
                CoinManager.Instance.AddCracks(int.Parse(head["value"]));
            }
            else
            {
                myValue.diamond += int.Parse(head["value"]);
                CoinManager.Instance.AddDiamons(int.Parse(head["value"]));
            }
            
            if (UIManager.Instance != null)
            {
                UIManager.Instance.UpdateCoin();
            }
        }
        else
        {
            
            // On failure nothing is applied locally. The error is wrapped in a JSON-like string
            // and passed to Callback only when one was given.
            txt = "{err:\"" + www.error + "\",data:false}";
            if(Callback!=null)
                Callback(txt);
        }
        
    }
  

    /// <summary>
    /// Logs the response body on success, or the error followed by an empty result on failure.
    /// </summary>
    IEnumerator WaitForRequest(WWW www, Action onComplete)
    {

        string results = string.Empty;
        yield return www;
        if (www.error == null)
            results = www.text;
        else
        {
            Debug.Log(www.error);
        }
        Debug.LogError(results);
    }

    /// <summary>
    /// Logs the body or the error text; nothing else reads the response.
    /// </summary>
    IEnumerator WaitPushPrice(WWW www)
    {
        yield return www;
        string txt = string.Empty;
        if (string.IsNullOrEmpty(www.error))
        {
            txt = www.text;
        }
        else
        {
            txt = www.error;
            
        }
        Debug.LogError("Got " + txt);
    }

    /// <summary>
    /// Blocking GET of the balance: GetResponse waits for the server, and the returned JSON
    /// replaces myValue whole. If the server reports an error and the active scene is "Webservice",
    /// the login form is reopened with empty inputs and the start form hidden; otherwise action
    /// runs. A request that gets no response at all throws out of this method.
    /// </summary>
    public void GetMineGold(Action action = null)
    {
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(mineGold);
        var proxy = request.Proxy;
        if (proxy != null)
        {
            proxy.Credentials = CredentialCache.DefaultCredentials;
        }

        var cookieContainer = new CookieContainer();
        // The request, and the proxy if there is one, use the process's default credentials. The
        // cookie container is new on each call, so no cookies carry over between reads.
        request.UseDefaultCredentials = true;
        request.CookieContainer = cookieContainer;
        request.ContentType = "application/json";
        request.CookieContainer = cookieContainer;
        request.Headers.Add("Authorization", user.token);
        request.Method = "GET";

        #region WaitForLateFrame
        string rawValues = string.Empty;
        // The response is disposed when the using block ends, after the body has been read in
        // full.
        using (var res = GetResponse(request))
        {
            var reader = new StreamReader(res.GetResponseStream());
            rawValues += reader.ReadToEnd();
            Debug.LogError(rawValues);
        }
        // FromJson builds a new object, so local additions made by WaitForRequest are replaced by
        // the server's totals.
        myValue = JsonUtility.FromJson<MyValue>(rawValues);
        if (myValue != null)
        {
            if (myValue.error)
            {
                Debug.LogError("Cant' get gold, gem, crack");
                // Outside that scene, an error answer is only logged.
                if (SceneManager.GetActiveScene().name.Equals("Webservice"))
                {
                    UILoginManager.instance.loginForm.SetActive(true);
                    UILoginManager.instance.inputPhoneLogin.text = string.Empty;
                    UILoginManager.instance.inputPasswordLogin.text = string.Empty;
                    UILoginManager.instance.startForm.SetActive(false);
                }
            }
            else
            {
                // action runs only after a successful read; WaitForWWW uses it to load the splash
                // scene after login.
                if (action != null)
                {
                    action();
                }
            }            
        }
        #endregion
    }

    // An error answer still carries the server's JSON, so it is read like any other.
    static System.Net.HttpWebResponse GetResponse(HttpWebRequest request)
    {
        // A WebException with no response, such as a failed connection, isn't caught and reaches
        // the caller.
        try
        {
            return request.GetResponse() as System.Net.HttpWebResponse;
        }
        catch (WebException e) when (e.Response != null)
        {
            return e.Response as System.Net.HttpWebResponse;
        }
    }

    /// <summary>
    /// Makes the same blocking GET as GetMineGold, but writes the result to tempValue and does
    /// nothing about an error answer.
    /// </summary>
    public void GetTempValue()
    {
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(mineGold);
        var proxy = request.Proxy;
        if (proxy != null)
        {
            proxy.Credentials = CredentialCache.DefaultCredentials;
        }

        var cookieContainer = new CookieContainer();
        request.UseDefaultCredentials = true;
        request.CookieContainer = cookieContainer;
        request.ContentType = "application/json";
        request.CookieContainer = cookieContainer;
        request.Headers.Add("Authorization", user.token);
        request.Method = "GET";

        #region WaitForLateFrame
        string rawValues = string.Empty;
        using (var res = GetResponse(request))
        {
            var reader = new StreamReader(res.GetResponseStream());
            rawValues += reader.ReadToEnd();
            Debug.LogError(rawValues);
        }
        tempValue = JsonUtility.FromJson<MyValue>(rawValues);
        #endregion
    }

    /// <summary>
    /// Makes the same read as GetMineGold, with no callback and no body logging. On an error answer
    /// in the "Webservice" scene it reopens and clears the login form but leaves the start form as
    /// it is.
    /// </summary>
    public void ResetMineValueItem()
    {
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(mineGold);
        var proxy = request.Proxy;
        if (proxy != null)
        {
            proxy.Credentials = CredentialCache.DefaultCredentials;
        }

        var cookieContainer = new CookieContainer();
        request.UseDefaultCredentials = true;
        request.CookieContainer = cookieContainer;
        request.ContentType = "application/json";
        request.CookieContainer = cookieContainer;
        request.Headers.Add("Authorization", user.token);
        request.Method = "GET";

        #region WaitForLateFrame
        string rawValues = string.Empty;
        using (var res = GetResponse(request))
        {
            var reader = new StreamReader(res.GetResponseStream());
            rawValues += reader.ReadToEnd();
        }
        myValue = JsonUtility.FromJson<MyValue>(rawValues);
        if (myValue != null)
        {
            if (myValue.error)
            {
                Debug.LogError("Cant' get gold, gem, crack");
                if (SceneManager.GetActiveScene().name.Equals("Webservice"))
                {
                    UILoginManager.instance.loginForm.SetActive(true);
                    UILoginManager.instance.inputPhoneLogin.text = string.Empty;
                    UILoginManager.instance.inputPasswordLogin.text = string.Empty;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Sends the increase as a JSON body through Post; the response only reaches the log, so
    /// myValue isn't updated. Example: ("increase", 5, "diamond") sends
    /// {"action":"increase","value":5,"type":"diamond"}.
    /// </summary>
    public void PushValueForUser(string action, int value, string type)
    {
        ValueAction valueAction = new ValueAction();
        valueAction.action = action;
        valueAction.value = value;
        valueAction.type = type;

        StartCoroutine(Post(mineGold, JsonUtility.ToJson(valueAction)));
    }

    /// <summary>
    /// Sends a fixed increase of 10 gold.
    /// </summary>
    public void PushPrice()
    {   
        StartCoroutine(Post(mineGold, "{\"action\":\"increase\",\"value\":10,\"type\":\"gold\"}"));
    }

    /// <summary>
    /// Sends the raw JSON with the token header, waits for completion, logs the HTTP status code
    /// and disposes the request; the body isn't read.
    /// </summary>
    IEnumerator Post(string url, string bodyJsonString)
    {
        var request = new UnityWebRequest(url, "POST");
        byte[] bodyRaw = Encoding.UTF8.GetBytes(bodyJsonString);
        request.uploadHandler = new UploadHandlerRaw(bodyRaw);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("Authorization", user.token);
        yield return request.Send();
        Debug.Log("Status Code: " + request.responseCode);
        request.Dispose();
    }

    /// <summary>
    /// On success, parses UserWeb and resets the login form; a user with a token is saved to
    /// PlayerPrefs and the balance read follows, and the splash scene loads only if that read
    /// succeeds. A missing user, an empty token and a transport error all show the same
    /// wrong-credentials message.
    /// </summary>
    IEnumerator WaitForWWW(WWW www)
    {
        yield return www;
        string txt = string.Empty;
        if (string.IsNullOrEmpty(www.error))
        {
            txt = www.text;
            user = JsonUtility.FromJson<UserWeb>(txt);
            UILoginManager.instance.ResetLoginForm();
            if (user != null)
            {
                // The username is saved even when no token came back.
                PlayerPrefs.SetString(KEY_PHONE, user.username);
                if (!string.IsNullOrEmpty(user.token))
                {
                    PlayerPrefs.SetString(KEY_TOKEN, user.token);
                    // GetMineGold runs synchronously inside this coroutine, so the frame waits for
                    // the balance read.
                    GetMineGold(() =>
                    {
                        UILoginManager.instance.LoadSplashScene();
                    });
                }
                else
                {
                    if(messageScript == null)
                    {
                        messageScript = UILoginManager.instance.messageScript;
                    }
                    messageScript.SetupInfo("Reminder", "Your phone or password is wrong. Check it again.", "Ok");
                    messageScript.gameObject.SetActive(true);
                }
            }
            else
            {
                if (messageScript == null)
                {
                    messageScript = UILoginManager.instance.messageScript;
                }
                messageScript.SetupInfo("Reminder", "Your phone or password is wrong. Check it again.", "Ok");
                messageScript.gameObject.SetActive(true);
            }
        }
        else
        {
            txt = www.error;
            if (messageScript == null)
            {
                messageScript = UILoginManager.instance.messageScript;
            }
            messageScript.SetupInfo("Reminder", "Your phone or password is wrong. Check it again.", "Ok");
            messageScript.gameObject.SetActive(true);
        }
        // Logs the error text on failure and an empty suffix on success.
        Debug.LogError("Got " + (string.IsNullOrEmpty(www.error) ? string.Empty : txt));
        
    }
    /// <summary>
    /// An overload of GetMineGold that only waits on a WWW it is given and logs the result.
    /// </summary>
    IEnumerator GetMineGold(WWW www)
    {
        yield return www;
        string txt = string.Empty;
        if (string.IsNullOrEmpty(www.error))
        {
            txt = www.text;
            Debug.LogError("No Error");
        }
        else
        {
            txt = www.error;
        }
        Debug.LogError("Got " + txt);

    }

    /// <summary>
    /// On success, fills the login inputs with the new credentials and swaps the registration form
    /// for the login form. Any error, whatever its cause, is reported as a phone number already in
    /// use. pass2 is passed in but never read.
    /// </summary>
    IEnumerator GetRegist(WWW www,string name, string pass,string pass2)
    {
        yield return www;
        string txt = string.Empty;
        if (string.IsNullOrEmpty(www.error))
        {
            txt = www.text;
            UILoginManager.instance.inputPhoneLogin.text = name;
            UILoginManager.instance.inputPasswordLogin.text = pass;
            UILoginManager.instance.registForm.SetActive(false);
            UILoginManager.instance.loginForm.SetActive(true);
            UILoginManager.instance.messageScript.SetupInfo("Congratualtion", "Your account has created", "Ok");
            UILoginManager.instance.messageScript.gameObject.SetActive(true);
            Debug.LogError(txt);
        }
        else
        {
            Debug.LogError(www.error);
            UILoginManager.instance.messageScript.SetupInfo("Reminder", "Your phone is existed. Please use another phone number", "Ok");
            UILoginManager.instance.messageScript.txtBtn.text = "Ok";
            UILoginManager.instance.messageScript.gameObject.SetActive(true);
        }

    }

    public void SaveGold(int amount)
    {
    }
    void UpdateGold()
    {
    }
    
    /// <summary>
    /// SaveAllMyValue sends these amounts as increases; this class only reads them.
    /// </summary>
    public int amountAddCoin;
    public int amountAddDiamond;
    public int amoundAddCrack;
}
