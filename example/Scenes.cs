using System.Linq;
using Dreamteck.Splines;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes, built in code as the engine would load them: 0 is the menu, any other index a level.
/// Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each name is a child object of the player, and with PART removed it must name a public field
    /// of player, because Level sets that field by reflection and GetField gives null for an
    /// unknown name, making SetValue throw.
    /// </summary>
    public static readonly string[] parts =
    {
        "lefthipPART", "leftkneePART", "righthipPART", "rightkneePART", "leftarmPART", "lefthandPART",
        "rightarmPART", "righthandPART", "chestPART", "pelvisPART", "headPART",
    };

    public static void Build(int index)
    {
        if (index == 0) Menu();
        else Level();
    }

    /// <summary>
    /// The parent is set after creation, and the Transform parent setter keeps world position, so a
    /// new child stays at world zero: under the player at (0, -0.044, 0) a cap gets localPosition
    /// (0, 0.044, 0).
    /// </summary>
    static GameObject Make(string name, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        return g;
    }

    /// <summary>
    /// AddComponent wakes the object, but Wake returns at once while a scene is being built, so
    /// Awake waits until Build has finished.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    static void Menu()
    {
        MainMenu menu = Add<MainMenu>("MainMenu");
        Add<Button>("StartBtn", menu.transform);
        Add<Button>("MoreGames", menu.transform);
        Add<Button>("ContactUs", menu.transform);
        Slider slider = Add<Slider>("slider", menu.transform);
        levelnum num = slider.gameObject.AddComponent<levelnum>();
        num.levelnum1 = Add<Text>("levelnum1", slider.transform);
        num.levelnum2 = Add<Text>("levelnum2", slider.transform);
        Transform win = Make("winpanel", menu.transform).transform;
        Add<Button>("next", win).onClick.AddListener(menu.nextlevel);
        Transform loss = Make("loss", menu.transform).transform;
        Add<Button>("restart", loss).onClick.AddListener(menu.restartlevel);
        Add<Button>("revive", loss).onClick.AddListener(menu.resurgence);
        // Tests and scripts look these sounds up by name, so the three names must stay as they
        // are.
        Add<AudioManager>("AudioManager").sounds = new[] { "levelcom", "levelfail", "regen" }
            .Select(n => new Sound { name = n, clip = new AudioClip { name = n } }).ToArray();
        Add<levelloder>("levelloder");
    }

    static void Level()
    {
        // The follower moves 10 units a second along two legs, 30 units and about 30.4 units long,
        // and carries the player as its child.
        SplineFollower follower = Add<SplineFollower>("follower");
        follower.points = new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 30), new Vector3(5, 0, 60) };
        follower.followSpeed = 10;
        player body = Add<player>("player", follower.transform);
        body.transform.localPosition = new Vector3(0, -.044f, 0);
        body.gameObject.AddComponent<Animator>();
        body.gameObject.AddComponent<Collider>();
        reached goal = body.gameObject.AddComponent<reached>();

        GameObject ball = new GameObject("ball");
        ball.AddComponent<MeshRenderer>().material = new Material();
        // Each part's first child must be the enableballs object, because Session.Hit and the
        // tests take child 0. The three ball renderers are added after it, at local x 0, 0.1 and
        // 0.2.
        foreach (string part in parts)
        {
            Transform cap = Make(part, body.transform).transform;
            enableballs balls = Add<enableballs>("balls", cap);
            balls.gameObject.AddComponent<Collider>();
            balls.ball = ball;
            balls.player = body.gameObject;
            for (int i = 0; i < 3; i++)
            {
                MeshRenderer r = Add<MeshRenderer>("ball", cap);
                r.material = new Material();
                r.transform.localPosition = new Vector3(i * .1f, .1f, 0);
            }
            // For example, leftkneePART sets the player's leftknee field to this cap.
            typeof(player).GetField(part.Replace("PART", "")).SetValue(body, cap.gameObject);
        }

        new GameObject("Directional Light (1)");
        // The finish sits on the path's last point, so the follower carries the player onto it.
        goal.finalline = Thing("finish", "goal", new Vector3(5, 0, 60));
        goal.pop = new GameObject("pop");
        // The obstacle is tagged red and sits at z 20; the pickup is tagged regen and sits at z
        // 25.
        Thing("obstacle", "red", new Vector3(0, 0, 20)).AddComponent<spiner>().y = 3;
        Thing("pickup", "regen", new Vector3(0, 0, 25));

        Camera cam = Add<Camera>("Main Camera");
        // The MainCamera tag lets Camera.main find this camera. Its follower runs the same path
        // raised 3 and set back 6, at the same speed, so it keeps its distance.
        cam.gameObject.tag = "MainCamera";
        body.cameraspline = cam.gameObject.AddComponent<SplineFollower>();
        body.cameraspline.points = follower.points.Select(p => p + new Vector3(0, 3, -6)).ToArray();
        body.cameraspline.followSpeed = follower.followSpeed;
        body.spline = follower;
    }

    static GameObject Thing(string name, string tag, Vector3 position)
    {
        GameObject g = new GameObject(name) { tag = tag };
        g.transform.position = position;
        g.AddComponent<Collider>();
        return g;
    }
}

/// <summary>What the engine and the player do between frames: time passing, presses and contacts.</summary>
public static class Session
{
    /// <summary>
    /// Each frame is 1/30 s. The 1e-4 slack stops float drift from adding a frame, so Run(0.1f)
    /// gives 3 frames and Run(1) gives 30.
    /// </summary>
    public static void Run(float seconds)
    {
        for (float t = 0; t < seconds - 1e-4f; t += 1f / 30) EngineHost.Frame();
    }

    /// <summary>
    /// Only direct children are searched; a missing name or a missing Button gives a
    /// NullReferenceException.
    /// </summary>
    public static void Press(Transform parent, string button) => parent.Find(button).GetComponent<Button>().onClick.Invoke();

    // A contact as the physics engine delivers it, to the part's collider on child 0.
    public static void Hit(string part, string thing) =>
        GameObject.Find(part).transform.GetChild(0).gameObject.SendMessage("OnTriggerEnter", GameObject.Find(thing).GetComponent<Collider>());
}
