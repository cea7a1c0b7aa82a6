// Runs the game as the start does (both scenes, the host loop's typed commands) against a game
// server stand-in on a free loopback port, with PlayerPrefs in a file of each test's own.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    private static readonly Lazy<string> server = new Lazy<string>(() =>
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string url = "http://127.0.0.1:" + port;
        new Backend.GameServer(url).Start();
        return url;
    });

    private readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
    private StringWriter output = new StringWriter();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Value);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        Start();
    }

    protected static string ServerUrl { get { return server.Value; } }

    // What the host printed since the last call.
    protected string Output
    {
        get
        {
            string text = output.ToString();
            output.GetStringBuilder().Clear();
            return text;
        }
    }

    // A new run of the program: everything forgotten but what PlayerPrefs saved to its file.
    protected void Start()
    {
        Host.Reset();
        Host.Out = output;
        foreach (FieldInfo f in typeof(RewardBasedVideoAd).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
        {
            f.SetValue(RewardBasedVideoAd.Instance, null);
        }
        LanguageManager.instance.language = LANGUAGE.VIETNAMESE;
        UnityEngine.Random.InitState(7);
        Scenes.Register();
        Host.LoadScene(Scenes.Login);
    }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands) Host.Execute(command);
    }

    // Registers a new account, logs in and waits for the game scene.
    protected void LogIn(string phone = null)
    {
        phone = phone ?? "09" + new System.Random().Next(10000000, 99999999);
        Run("click StartButton", "click RegisterButton", "type inputPhoneRegist " + phone, "type inputPassRegist pass1",
            "type inputPassConfirm pass1", "click CreateButton", "click AlertButton", "click LoginButton", "wait 0.1");
    }

    public void Dispose()
    {
        Host.Reset();
        Host.Out = Console.Out;
        File.Delete(prefs);
    }
}
