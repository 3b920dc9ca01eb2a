// The start: does the engine's part for the game's scripts and no more. It builds each scene's
// objects, runs frames and passes on the clicks, keys, tilt and stick typed on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Build indices follow this order: 0 Splash, 1 the main menu, 2 Menu2, 3 to 12 Level1 to
    /// Level10, and 13 LevelSurvival; Application.LoadLevel(string) looks names up here.
    /// </summary>
    public static readonly string[] Scenes = new[] { "Splash", "main menui", "Menu2" }
        .Concat(Enumerable.Range(1, 10).Select(n => "Level" + n)).Append("LevelSurvival").ToArray();

    /// <summary>
    /// Each command is followed by one frame of this length, and "wait" counts its frames in these
    /// steps.
    /// </summary>
    const float FrameLength = 0.05f;
    /// <summary>
    /// Only the GUI objects named here start active when a scene is built; every other GUIManager
    /// object starts hidden.
    /// </summary>
    static readonly string[] ShownAtFirst = { "lvlpanel1", "Wppanel1", "instructions", "Sam47lock", "Sam47buy", "Colt15lock", "Colt15buy", "SR70lock", "SR70buy" };
    /// <summary>
    /// Only fields declared on GUIManager itself are listed; Build creates their objects and Show
    /// reports on them.
    /// </summary>
    static readonly FieldInfo[] GuiFields = typeof(GUIManager).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
    static GameObject player;
    static List<GameObject> zombies = new List<GameObject>();

    public static void Main()
    {
        // Start loads scene 1, and then each line of standard input runs until "quit", the end of
        // input or the game quitting; saved values are written out at the end.
        Start();
        string line;
        while ((line = Console.ReadLine()) != null && Run(line)) { }
        PlayerPrefs.Save();
    }

    /// <summary>Starts the game from an empty world: the kept managers, then scene 1.</summary>
    public static void Start()
    {
        // Reset clears the previous world and the sceneLoaded handlers, so Start can be called
        // again, as the tests do, and still adds exactly one Build handler.
        EngineLoop.Reset(Scenes);
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.buildIndex);
        new GameObject("GameManager").AddComponent<GameManager>();
        // The two music sources and seven sound sources are created in the index order
        // SoundManager names.
        var sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        sound.m1 = Enumerable.Range(0, 2).Select(i => sound.gameObject.AddComponent<AudioSource>()).ToArray();
        sound.s1 = Enumerable.Range(0, 7).Select(i => sound.gameObject.AddComponent<AudioSource>()).ToArray();
        // LoadLevel only marks scene 1 as pending; the zero-length frame performs the load at its
        // end, which runs Build(1) without any game time passing.
        Application.LoadLevel(1);
        EngineLoop.Frame(0);
    }

    /// <summary>Runs one command and the frame after it; false once the game has ended.</summary>
    public static bool Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Numbers are parsed with the invariant culture, so "0.5" reads the same in every locale;
        // a missing or malformed number throws.
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words.FirstOrDefault())
        {
            case "click":
                // Only public parameterless methods of GUIManager are accepted, and the name is
                // case-sensitive; anything else prints a message instead of calling.
                if (typeof(GUIManager).GetMethod(words[1], Type.EmptyTypes) == null) Console.WriteLine("no such button: " + words[1]);
                else GUIManager.Instance.SendMessage(words[1]);
                break;
            case "key":
                // The key name is parsed ignoring case, so "escape" gives KeyCode.Escape; the
                // press lasts only through the next frame.
                EngineLoop.Press(Enum.Parse<KeyCode>(words[1], true));
                break;
            case "tilt":
                Input.acceleration = new Vector3(Number(1), Number(2), 0);
                break;
            case "stick":
                var stick = GUIManager.Instance.joystick.GetComponent<CnControls.SimpleJoystick>();
                stick.Horizontal = Number(1);
                stick.Vertical = Number(2);
                break;
            case "wait":
                // The loop starts at 1 because the frame after the switch makes up the last step.
                // "wait 0.5" runs 9 frames here and 1 after, which is 10 frames of 0.05 s; "wait
                // 0" runs only the one after.
                for (int i = 1; i < Math.Round(Number(1) / FrameLength) && !EngineLoop.quit; i++) EngineLoop.Frame(FrameLength);
                break;
            case "show":
                Show();
                break;
            case "quit":
                return false;
            // An empty line still lets one frame pass below.
            case null:
                break;
            default:
                Console.WriteLine("commands: click METHOD, key NAME, tilt X Y, stick X Y, wait SECONDS, show, quit");
                break;
        }
        // Every command except "quit", including an unknown one, advances the game by one frame.
        if (!EngineLoop.quit) EngineLoop.Frame(FrameLength);
        return !EngineLoop.quit;
    }

    /// <summary>Builds a scene's objects as the scene file would hold them.</summary>
    static void Build(int index)
    {
        // This runs for every loaded scene, menus included. AddComponent runs GUIManager's Awake
        // before the fields below are filled, so Awake cannot use them.
        var gui = new GameObject("GUIManager").AddComponent<GUIManager>();
        // Each GameObject or Component field gets a new object named after the field. A component
        // field receives a new component of the field's type on that object.
        foreach (var field in GuiFields.Where(f => f.FieldType == typeof(GameObject) || f.FieldType.IsSubclassOf(typeof(Component))))
        {
            var go = new GameObject(field.Name);
            go.SetActive(ShownAtFirst.Contains(field.Name));
            field.SetValue(gui, field.FieldType == typeof(GameObject) ? go : go.AddComponent(field.FieldType));
        }
        // The scrollbar value starts at 0, which keeps the field of view at 60 until zoom is
        // toggled.
        gui.zoomManager.AddComponent<zoommanager>().Slider = new GameObject("Slider");
        zoommanager.Instance.Slider.AddComponent<Scrollbar>();
        gui.joystick.AddComponent<CnControls.SimpleJoystick>();
        // Level1, at index 3, gives levelNum 0; menu scenes give negative numbers.
        gui.levelNum = index - 3;
        gui.SurvivalTime = 120;
        zombies.Clear();
        // Scenes 0 to 2 are menus, with no player or zombies.
        if (index < 3) return;

        new GameObject("levelManager").AddComponent<levelManager>();
        // The "Player" tag lets zoommanager.GetPlayer find this camera. The eye height of 1.7
        // matches the zombies' heads, so a level shot straight ahead hits a head.
        player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(0, 1.7f, 0);
        player.AddComponent<Camera>();
        player.AddComponent<energymenager>();
        // The gun order matches GunHanddle's indices, and only the default gun starts held.
        player.AddComponent<GunHanddle>().guns = new[] { "DefaultGun", "Sam47", "Colt15", "SR70" }.Select((name, i) =>
        {
            var gun = new GameObject(name);
            gun.transform.parent = player.transform;
            gun.SetActive(i == 0);
            return gun;
        }).ToArray();
        // ZomEnemy stands 12 ahead and ZomEnemy1 stands 16 ahead on the z axis, so an unturned
        // shot reaches ZomEnemy first.
        Zombie<ZomEnemy>(12);
        Zombie<ZomEnemy1>(16);
    }

    /// <summary>A zombie on the ground straight ahead: a body collider with a "Head" above it.</summary>
    static void Zombie<T>(float distance) where T : MonoBehaviour
    {
        // The other components are added before T, so T's Awake can already find its agent,
        // animation, minimap item and colliders.
        var body = new GameObject(typeof(T).Name);
        body.transform.position = new Vector3(0, 0, distance);
        body.AddComponent<NavMeshAgent>();
        body.AddComponent<Animation>();
        body.AddComponent<bl_MiniMapItem>();
        var bodyCollider = body.AddComponent<SphereCollider>();
        // The body sphere spans heights 0.3 to 1.5, so a level ray at 1.7 passes over it. That ray
        // hits the head sphere at z 11.8 for the nearer zombie.
        bodyCollider.center = new Vector3(0, 0.9f, 0);
        bodyCollider.radius = 0.6f;
        var head = new GameObject("Head");
        head.transform.parent = body.transform;
        // The head is parented first, so this world position becomes a local offset of (0, 1.7,
        // 0), and the head follows the body as the agent moves it.
        head.transform.position = new Vector3(0, 1.7f, distance);
        head.AddComponent<SphereCollider>().radius = 0.2f;
        body.AddComponent<T>();
        zombies.Add(body);
    }

    /// <summary>
    /// Prints the scene, state, coins, shown GUI objects, non-empty texts and playing sources. In a
    /// level it also prints the energy, aim, held gun and each zombie.
    /// </summary>
    static void Show()
    {
        var scene = SceneManager.GetActiveScene();
        var gui = GUIManager.Instance;
        Console.WriteLine($"scene {scene.buildIndex} {scene.name}, state {GameManager.Instance.mainstate}, coins {PlayerPrefs.GetInt("Coins")}");
        Console.WriteLine("shown: " + string.Join(" ", GuiFields.Where(f => f.GetValue(gui) is GameObject go && go.activeSelf).Select(f => f.Name)));
        Console.WriteLine("texts: " + string.Join(", ", GuiFields.Select(f => (f.Name, text: (f.GetValue(gui) as Text)?.text)).Where(t => !string.IsNullOrEmpty(t.text)).Select(t => $"{t.Name}=\"{t.text}\"")));
        var sound = SoundManager.Instance;
        Console.WriteLine("playing: " + string.Join(" ", sound.m1.Select((s, i) => s.isPlaying ? $"m1[{i}]" : null).Concat(sound.s1.Select((s, i) => s.isPlaying ? $"s1[{i}]" : null)).Where(s => s != null)));
        // After a level is left, Instance still points at the destroyed component, which tests
        // false here, as does null before any level.
        if (!energymenager.Instance) return;
        var energy = energymenager.Instance;
        Console.WriteLine($"energy {energy.playerenergy}, kits {energy.HealthKits}, kills {energy.currentkills}, best {energy.bestkills}");
        // First throws when no gun is active.
        Console.WriteLine($"aim {player.transform.forward}, fov {player.GetComponent<Camera>().fieldOfView}, gun {GunHanddle.instance.guns.First(g => g.activeSelf).name}");
        foreach (var z in zombies)
            Console.WriteLine($"{z.name} at {z.transform.position}, {z.GetComponent<Animation>().playing}, {(z.activeSelf ? "active" : "dead")}, minimap icon {(z.GetComponent<bl_MiniMapItem>().iconShown ? "shown" : "hidden")}");
    }
}
