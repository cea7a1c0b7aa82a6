// Jobs 20, 21, 25-27 (settings and language, info popups, message boxes, the scene wheel, moving
// parts) and the rules they rest on.
using System.Linq;
using Unicorn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiTests : GameTest
{
    /// <summary>
    /// GameObject.Find returns only active objects, so a hidden object counts as not shown.
    /// </summary>
    private static bool Shown(string name) { return GameObject.Find(name) != null; }

    [Fact]
    public void SettingsSetTheSoundVolumeWithItsIconAndTheLanguage()
    {
        LogIn();
        Run("send UIManager PressSetting");
        Assert.Contains("txtTitle: Cài đặt", Output);
        Assert.True(Shown("soundOn") && !Shown("soundOff"));
        Assert.True(UIManager.Instance.isPaused);

        // A slider value of 0 mutes the audio listener and swaps the sound icon to the off one.
        Run("type soundFxSlider 0");
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Shown("soundOff") && !Shown("soundOn"));
        // Dropdown index 1 switches the language to English, and the open popup's texts change at
        // once.
        Run("type dropDownBtn 1");
        string shown = Output;
        Assert.Contains("txtTitle: Settings", shown);
        Assert.Contains("txtLanguage: Language", shown);
        Assert.Equal(LANGUAGE.ENGLISH, LanguageManager.instance.language);

        Run("send \"Setting Popup(Clone)\" PressCancel");
        Assert.False(UIManager.Instance.isPaused);
        Assert.False(Shown("Setting Popup(Clone)"));
        Run("quit");
        // The volume is set back to 1 before the restart, so a 0 read afterwards can only come
        // from the saved setting.
        AudioListener.volume = 1f;
        Start();
        Run("click StartButton", "wait 0.1", "send UIManager PressSetting");
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Shown("soundOff") && !Shown("soundOn"));
    }

    // Every text the language manager gives switches, and a popup shown after it reads them.
    [Fact]
    public void ALanguageSwitchChangesEveryText()
    {
        LogIn();
        // Every instance field of the text manager is read. Lists are joined with "|" so that each
        // field compares as a single string.
        System.Reflection.FieldInfo[] fields = typeof(TextManager).GetFields().Where(f => !f.IsStatic).ToArray();
        string[] Texts() => fields.Select(f => f.GetValue(TextManager.instance) is System.Collections.IEnumerable list && !(list is string)
            ? string.Join("|", list.Cast<object>()) : (string)f.GetValue(TextManager.instance)).ToArray();
        string[] vietnamese = Texts();
        Run("send UIManager PressSetting", "type dropDownBtn 1", "send PopupManager HidePopup");
        string[] english = Texts();
        // Fields are paired by position, and each pair must differ between the two languages.
        Assert.All(vietnamese.Zip(english), pair => Assert.NotEqual(pair.First, pair.Second));
        _ = Output;
        Run("send UIManager PressChargingGold");
        Assert.Contains("txtTitle: Exchange", Output);
    }

    [Fact]
    public void BossAndFairyInfoPopupsShowTheirTextsInTheChosenLanguage()
    {
        LogIn();
        Run("send UIManager PressBossInfo", "send PopupManager HidePopup");
        string shown = Output;
        Assert.Contains("txtTitle: Thông tin BOSS", shown);
        Assert.Contains("txtskillTurtle: Kỹ năng: mai cứng, cầu nước chậm.", shown);

        Run("send UIManager PressSetting", "type dropDownBtn 1", "send PopupManager HidePopup");
        _ = Output;
        Run("send UIManager PressBossInfo", "send PopupManager HidePopup", "send UIManager PressFairyInfo");
        shown = Output;
        Assert.Contains("txtTitle: Boss info", shown);
        Assert.Contains("txtTitle: Fairy info", shown);
        foreach (string fairy in "Aquarius Pisces Aries Taurus Gemini Cancer Leo Virgo Libra Scorpius Sagittarius Capricorn".Split(' '))
        {
            // For Cancer, the name and description fields are spelled Cancel. The shown name stays
            // Cancer.
            string field = fairy == "Cancer" ? "Cancel" : fairy;
            Assert.Contains("txtName" + field + ": " + fairy + "\n", shown);
            // Each description must equal the text manager's field for that fairy and end the
            // line, so a prefix alone does not pass.
            Assert.Contains("txtDescription" + field + ": " + typeof(TextManager).GetField("fairy" + fairy + "Des").GetValue(TextManager.instance) + "\n", shown);
        }
    }

    [Fact]
    public void MessageBoxButtonsFollowTheOptionsAndPopupsHideInOrder()
    {
        LogIn();
        _ = Output;
        PopupManager.Instance.MessageBox("Title", "Content");
        string shown = Output;
        // With no options, the box has one OK button and no second button.
        Assert.Contains("titleTxt: Title\ncontentTxt: Content\nButton1: OK", shown);
        Assert.False(Shown("Button2"));
        Run("click Button1");
        Assert.False(Shown("Message Box Popup(Clone)"));

        int pressed = 0;
        ButtonOption Option(int i) { return new ButtonOption { ButtonName = "Option" + i, ButtonOnClick = () => pressed = i }; }
        PopupManager.Instance.MessageBox("Title", "Content", Option(1), Option(2), Option(3));
        shown = Output;
        // Options fill Button1 and Button2 first. A third option adds a copy of Button1 after
        // them, and clicking each button runs its own option.
        Assert.Contains("Button1: Option1\nButton2: Option2\n+ Button1(Clone)\nButton1: Option3", shown);
        Run("click \"Button1(Clone)\"");
        Assert.Equal(3, pressed);
        Run("click Button2");
        Assert.Equal(2, pressed);
        Run("send PopupManager HidePopup");
        // A box shown after hiding reuses the popup: no new one appears, and the extra buttons
        // from before are gone.
        PopupManager.Instance.MessageBox("Title", "Content", Option(4));
        Assert.DoesNotContain("+ Message Box Popup(Clone)", Output);
        Assert.False(Shown("Button2") || Shown("Button1(Clone)"));
        Run("click Button1", "send PopupManager HidePopup");
        Assert.Equal(4, pressed);

        Run("send UIManager PressSetting");
        PopupManager.Instance.MessageBox("First", "Content", Option(5));
        PopupManager.Instance.MessageBox("Second", "Content", Option(6));
        // Two boxes shown one after the other add only one popup. Hiding once brings back the
        // first box's title.
        Assert.Equal(1, Output.Split('\n').Count(l => l == "+ Message Box Popup(Clone)"));
        Run("send PopupManager HidePopup");
        Assert.Equal("First", Host.Find<MessageBoxPopup>("Message Box Popup(Clone)").GetComponentsInChildren<Text>().First(t => t.name == "titleTxt").text);
        Run("send PopupManager HidePopup");
        Assert.False(Shown("Message Box Popup(Clone)"));
        Assert.True(Shown("Setting Popup(Clone)"));
        Run("send PopupManager HideAllPopup");
        Assert.False(Shown("Setting Popup(Clone)"));
        // Hiding with nothing left must not throw.
        PopupManager.Instance.HidePopup(); // nothing left: let be
    }

    [Fact]
    public void SceneWheelStopsWithTheRewardOfTheColourTheStickTouched()
    {
        LogIn();
        // The accept button is hidden first, so the check after the spin shows that the spin
        // turned it back on.
        DailySpin.Instance.btnAccept.SetActive(false);
        // Touching the stick to the red slice gives 4 boss cracks.
        Run("touch DailySpinStick RedSlice", "send DailySpin btnDailySpinClicked", "wait 5");
        Assert.Contains("txtReward: +4 MẢNH BOSS", Output);
        Assert.Equal(4, CoinManager.Instance.Cracks);
        Assert.True(DailySpin.Instance.btnAccept.activeSelf);

        // The totals show that the blue spin added nothing to the cracks, coins or diamonds, and
        // that the purple mermaid spin paid 500 gold.
        Run("touch DailySpinStick BlueSlice", "send DailySpin btnDailySpinClicked", "wait 5");
        Run("touch DailySpinStick PurpleSlice", "send DailySpin btnMermaidSpinClicked", "wait 5");
        Assert.Contains("txtReward2: +500 VÀNG", Output);
        Assert.Equal(new[] { 4, 500, 0 }, new[] { CoinManager.Instance.Cracks, CoinManager.Instance.Coins, CoinManager.Instance.Diamons });

        // A reset puts the wheel back at angle 0 and the reward text back to "?".
        Run("send DailySpin ResetDailySpin");
        Assert.Contains("txtReward: ?", Output);
        Assert.Equal(0f, DailySpin.Instance.spinTrans.eulerAngles.z);
    }

    /// <summary>
    /// Gives the signed turn from one angle to another, in the range -180 to 180. For example, from
    /// 350 to 8: (-342 + 540) % 360 - 180 = 18.
    /// </summary>
    private static float Turned(float from, float to) { return ((to - from) % 360 + 540) % 360 - 180; }

    [Fact]
    public void MovingPartsTurnBounceFlyBackToTheirPoolsAndFitTheCamera()
    {
        LogIn();
        Transform[] turning = { GameObject.Find("AutoRotate").transform, GameObject.Find("RotateObject").transform, GameObject.Find("CircleBG").transform };
        float[] before = turning.Select(t => t.eulerAngles.z).ToArray();
        Run("wait 0.2");
        // In 0.2 seconds the three parts turn by 18, -15 and -10 degrees, that is 90, -75 and -50
        // degrees a second.
        Assert.Equal(new[] { 18f, -15f, -10f }, turning.Select((t, i) => (float)System.Math.Round(Turned(before[i], t.eulerAngles.z), 2)));

        Transform coin = GameObject.Find("Coin").transform;
        // Fifty samples 0.02 seconds apart cover one second of the coin's bounce, which goes
        // between about 0 and 0.5.
        float[] heights = Enumerable.Range(0, 50).Select(i => { Run("wait 0.02"); return coin.position.y; }).ToArray();
        Assert.InRange(heights.Max(), 0.49f, 0.501f);
        Assert.InRange(heights.Min(), -0.001f, 0.03f);
        MeshCollider collider = coin.GetComponent<MeshCollider>();
        // The collider is turned off so the test can check that the coin's return turns it back
        // on.
        collider.enabled = false;
        Run("send Coin GoUp", "wait 0.3");
        Assert.True(coin.position.y > 5);
        Run("wait 0.3");
        // After flying above 5, the coin goes back into its pool: it is inactive, parented to the
        // coin manager, at the origin, with its collider on.
        Assert.False(coin.gameObject.activeSelf);
        Assert.True(collider.enabled);
        Assert.Same(CoinManager.Instance.transform, coin.parent);
        Assert.Equal(0f, coin.position.magnitude);

        Factory pool = FactoryController.Instance.coinFactory;
        // The spawned item is still active at 1.1 seconds and inactive by 1.3. Spawning again
        // returns the same object.
        GameObject item = pool.SpawnEnemy(0, GameObject.Find("Player").transform);
        Run("wait 1.1");
        Assert.True(item.activeSelf);
        Run("wait 0.2");
        Assert.False(item.activeSelf);
        Assert.Same(item, pool.SpawnEnemy(0, GameObject.Find("Player").transform));

        Vector3 background = GameObject.Find("Background0").transform.localScale, bottom = GameObject.Find("Bottom").transform.localScale;
        // The background is scaled to 17.78 by 10 (10 × 16/9, rounded to two places), and the
        // bottom bar is as wide with a height of 1.
        Assert.Equal(new[] { 17.78f, 10f, 17.78f, 1f }, new[] { background.x, background.y, bottom.x, bottom.y }.Select(v => (float)System.Math.Round(v, 2)));
    }

    [Fact]
    public void ADraggedPanelStaysOnScreen()
    {
        LogIn();
        Transform panel = GameObject.Find("DragPanel").transform;
        // Dragging from 960,540 to 4000,-3000 moves the panel by the pointer's offset, to
        // 3040,-3540.
        Run("click 960 540", "send DragPanel OnBeginDrag", "click 4000 -3000", "send DragPanel OnDrag");
        Assert.Equal(new[] { 3040f, -3540f }, new[] { panel.localPosition.x, panel.localPosition.y });
        Run("send DragPanel OnEndDrag");
        // Ending the drag pulls the panel back to 910,-490 so that it stays on screen.
        Assert.Equal(new[] { 910f, -490f }, new[] { panel.localPosition.x, panel.localPosition.y });
    }
}
