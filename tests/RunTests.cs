using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game;
using static Session;

public class RunTests
{
    /// <summary>
    /// Saves a level and adds a fresh loader, whose Awake runs at once because no scene is being
    /// built. It returns the active scene after 0.07 s, which Run turns into three frames.
    /// </summary>
    static int OpenedBy(int saved)
    {
        PlayerPrefs.SetInt("level", saved);
        new GameObject("loader").AddComponent<levelloder>();
        Run(0.07f);
        return SceneManager.GetActiveScene().buildIndex;
    }

    [Fact]
    public void Levelloder_opens_the_saved_level()
    {
        // Game's start deleted the prefs, so the run from scene 0 is expected to have opened scene
        // 1.
        Assert.Equal(1, Game.opened);
        Assert.Equal(7, OpenedBy(7));
        // A saved level of 31 must still open a scene from 1 to 30. Checking 60 times makes a
        // result that only some calls give likely to show.
        for (int i = 0; i < 60; i++) Assert.InRange(OpenedBy(31), 1, 30);
    }

    [Fact]
    public void Start_button_starts_followers_and_hides_the_menu()
    {
        player p = Running();
        Assert.True(p.spline.enabled && p.cameraspline.enabled);
        Assert.False(Shown("StartBtn") || Shown("MoreGames") || Shown("ContactUs"));
        Assert.Contains("run", p.GetComponent<Animator>().told);
    }

    [Fact]
    public void Drag_steers_within_the_caps_only_after_start()
    {
        player p = Level(1);
        Input.held = true;
        Input.dragX = 2;
        EngineHost.Frame();
        // Drag input before the start button is pressed must leave the offset at 0.
        Assert.Equal(0, p.spline.motion.offset.x);
        Press(Menu, "StartBtn");
        EngineHost.Frame();
        // One frame of a drag of 2 is expected to move the offset by 2 × 8 × Deg2Rad, about 0.279.
        Assert.Equal(2 * 8 * Mathf.Deg2Rad, p.spline.motion.offset.x, 4);
        Input.dragX = -50;
        EngineHost.Frame();
        // A drag of -50 is expected to move the offset by only 1.3 in one frame, to about -1.021,
        // and to stop it at -1.35 on the next frame.
        Assert.Equal(2 * 8 * Mathf.Deg2Rad - 1.3f, p.spline.motion.offset.x, 4);
        EngineHost.Frame();
        Assert.Equal(-1.35f, p.spline.motion.offset.x, 4);
    }

    [Fact]
    public void Red_contacts_knock_parts_off_and_the_figure_drops()
    {
        player p = Running();
        enableballs knee = Part("leftkneePART");
        Hit("leftkneePART", "obstacle");
        Assert.False(p.leftkneethere);
        // Every ball of the knocked-off knee is expected to be detached to the root and to carry a
        // Rigidbody.
        Assert.All(knee.balls, b => Assert.True(b.transform.parent == null && b.GetComponent<Rigidbody>()));
        Hit("rightkneePART", "obstacle");
        // The two frame lengths bracket the drop: the height is still -0.044 after 0.07 s and
        // already -0.358 after 0.09 s.
        EngineHost.Frame(0.07f);
        Assert.Equal(-.044f, p.transform.localPosition.y, 3);
        EngineHost.Frame(0.02f);
        Assert.Equal(-.358f, p.transform.localPosition.y, 3);
        Hit("lefthipPART", "obstacle");
        Hit("righthipPART", "obstacle");
        Run(0.1f);
        // Losing the hips and then the pelvis is expected to lower the figure to -0.531 and then
        // to -0.809.
        Assert.Equal(-.531f, p.transform.localPosition.y, 3);
        Hit("pelvisPART", "obstacle");
        Run(0.1f);
        Assert.Equal(-.809f, p.transform.localPosition.y, 3);
    }

    [Fact]
    public void Losing_the_chest_fails_the_level()
    {
        player p = Running();
        AudioManager.instance.Pause("levelfail");
        int vibrations = Handheld.vibrations;
        Hit("chestPART", "obstacle");
        // The second chest hit checks that failing twice still gives one vibration.
        Hit("chestPART", "obstacle");
        Assert.False(p.spline.enabled || p.cameraspline.enabled);
        Assert.All(Scenes.parts, n => Assert.True(Part(n).gone));
        Assert.True(Source("levelfail").isPlaying);
        Assert.Equal(vibrations + 1, Handheld.vibrations);
        // Together these make 2.1 s. The loss panel and the single interstitial call must not
        // appear before 1.9 s.
        Run(1.9f);
        Assert.False(Shown("loss"));
        Assert.Empty(AndroidJavaObject.calls);
        Run(0.2f);
        Assert.True(Shown("loss"));
        Assert.Equal(new[] { "InsertScreen" }, AndroidJavaObject.calls);
    }

    [Fact]
    public void Rewarded_video_revives_the_figure()
    {
        player p = Running();
        Hit("leftkneePART", "obstacle");
        Hit("rightkneePART", "obstacle");
        Hit("chestPART", "obstacle");
        Run(2.1f);
        // The Android stub answers GameVideo1 at once by sending AdSuccessCallBack to AndroidObj,
        // so the revive completes inside this press.
        Press(Menu.Find("loss"), "revive");
        Assert.Contains("GameVideo1", AndroidJavaObject.calls);
        Assert.False(Shown("loss"));
        Assert.True(p.spline.enabled && p.cameraspline.enabled && p.chestthere);
        Assert.All(Scenes.parts, n => Assert.True(Part(n).isthere && Part(n).balls.Count == 3));
        Run(0.1f);
        Assert.Equal(-.044f, p.transform.localPosition.y, 3);
    }

    [Fact]
    public void Regen_pickup_rebuilds_every_part()
    {
        player p = Running();
        enableballs arm = Part("leftarmPART");
        // Copied before the hit because the check below compares the balls' restored local
        // positions with these values.
        Vector3[] saved = arm.poss.ToArray();
        Hit("leftarmPART", "obstacle");
        int vibrations = Handheld.vibrations;
        AudioManager.instance.Pause("regen");
        Hit("headPART", "pickup");
        EngineHost.Frame();
        // Destroy is deferred to the end of a frame, so the pickup can only be checked after one
        // Frame.
        Assert.Null(GameObject.Find("pickup"));
        Assert.True(p.leftarmthere && arm.isthere);
        Assert.Equal(saved, arm.balls.Select(b => b.transform.localPosition));
        Assert.All(arm.balls, b => Assert.Same(arm.cap.transform, b.transform.parent));
        Assert.True(Source("regen").isPlaying);
        Assert.Equal(vibrations + 1, Handheld.vibrations);
    }

    [Fact]
    public void Bar_fills_with_distance_and_the_goal_wins()
    {
        player p = Running();
        Run(1);
        Slider bar = Menu.Find("slider").GetComponent<Slider>();
        // One second at a follow speed of 10 covers about 10 units, which the bar is expected to
        // show.
        Assert.InRange(bar.value, 9.9f, 10f);
        AudioManager.instance.Pause("levelcom");
        int vibrations = Handheld.vibrations;
        p.gameObject.SendMessage("OnTriggerEnter", GameObject.Find("finish").GetComponent<Collider>());
        // After the goal the bar must stop, the pop must show between 0.4 and 0.6 s, and the win
        // panel between 0.6 and 1.6 s.
        float frozen = bar.value;
        Run(0.4f);
        Assert.Equal(frozen, bar.value);
        Assert.False(Shown("slider") || p.GetComponent<reached>().pop.activeSelf);
        Run(0.2f);
        Assert.True(p.GetComponent<reached>().pop.activeSelf);
        Assert.False(Shown("winpanel"));
        Run(1);
        Assert.True(Shown("winpanel") && Source("levelcom").isPlaying);
        Assert.Equal(new[] { "InsertScreen" }, AndroidJavaObject.calls);
        Assert.Equal(vibrations + 1, Handheld.vibrations);
    }

    [Fact]
    public void Next_level_saves_and_restart_reloads()
    {
        Level(3);
        PlayerPrefs.SetInt("level", 3);
        Press(Menu.Find("winpanel"), "next");
        EngineHost.Frame();
        Assert.Equal(4, PlayerPrefs.GetInt("level"));
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
        PlayerPrefs.SetInt("level", 31);
        Press(Menu.Find("winpanel"), "next");
        EngineHost.Frame();
        // A saved level of 31 goes up to 32 but must open a scene from 1 to 30, and restart must
        // then reload that same scene.
        Assert.Equal(32, PlayerPrefs.GetInt("level"));
        int scene = SceneManager.GetActiveScene().buildIndex;
        Assert.InRange(scene, 1, 30);
        Press(Menu.Find("loss"), "restart");
        EngineHost.Frame();
        Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
        player fresh = GameObject.Find("player").GetComponent<player>();
        // The reloaded player must be the only target of startAction, so players from earlier
        // loads must not stay subscribed.
        Assert.Same(fresh, Assert.Single(MainMenu.instance.startAction.GetInvocationList()).Target);
    }

    [Fact]
    public void Menu_buttons_and_quit_call_the_activity()
    {
        Level(1);
        Press(Menu, "MoreGames");
        Press(Menu, "ContactUs");
        AndroidTool.single.Quit();
        // These are the recorded Android calls in order, after Level cleared the list.
        Assert.Equal(new[] { "MoreGame", "KeFu", "Quit" }, AndroidJavaObject.calls);
    }

    [Fact]
    public void Ad_callbacks_bind_unbind_and_reject_bad_answers()
    {
        AndroidTool tool = AndroidTool.single;
        int paid = 0;
        AndroidTool.AdCallBack reward = () => paid++;
        tool.CallAdEvent(AndroidToolEnum.None, reward);
        Assert.Equal(1, paid);
        tool.RemoveEvent(AndroidToolEnum.None, reward);
        // The stub's SendMessage invokes with DoNotWrapExceptions, so the script's own exception
        // types reach Assert.Throws unwrapped.
        Assert.Throws<Exception>(() => tool.gameObject.SendMessage("AdSuccessCallBack", "0"));
        Assert.Throws<FormatException>(() => tool.gameObject.SendMessage("AdSuccessCallBack", "one"));
        Assert.Equal(1, paid);
    }

    [Fact]
    public void Sounds_play_and_pause_by_name_with_variance()
    {
        Level(1);
        AudioSource source = Source("regen");
        for (int i = 0; i < 50; i++)
        {
            AudioManager.instance.Play("regen");
            // Each play is expected to set the volume within 5% of 0.75 and the pitch within 5% of
            // 1.
            Assert.InRange(source.volume, .75f * .95f, .75f * 1.05f);
            Assert.InRange(source.pitch, .95f, 1.05f);
        }
        Assert.True(source.isPlaying);
        foreach (Sound s in AudioManager.instance.sounds) AudioManager.instance.Pause(s.name);
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        // Debug.Log in the stub writes to Console, so the output is captured and the console is
        // restored before asserting.
        Console.SetOut(log);
        AudioManager.instance.Play("fanfare");
        Console.SetOut(console);
        Assert.Contains("Sound: fanfare not found!", log.ToString());
        Assert.DoesNotContain(AudioManager.instance.sounds, s => s.source.isPlaying);
    }
}
