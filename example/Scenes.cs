using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Builds the game's scenes as their scene files would: the game's own classes, wired as the
/// scripts read them, with bare objects and blank clips standing in for art.
/// </summary>
public static class Scenes
{
    public static GameObject player;
    public static StartCutscenes cutscene;
    public static Neighbor neighbor;

    public static GameObject Make(string name, Vector3 position, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = position;
        return g;
    }

    public static T Add<T>(GameObject g) where T : Component, new() => g.AddComponent<T>();

    /// <summary>Gives every unset GameObject and AudioClip field of the script a bare object or blank clip named after it.</summary>
    public static T Fill<T>(T script) where T : Component
    {
        foreach (FieldInfo f in typeof(T).GetFields())
        {
            if (f.GetValue(script) != null) continue;
            if (f.FieldType == typeof(GameObject)) f.SetValue(script, new GameObject(f.Name));
            if (f.FieldType == typeof(AudioClip)) f.SetValue(script, new AudioClip(f.Name));
        }
        return script;
    }

    public static BoxCollider Box(GameObject g, Vector3 size, bool trigger = false)
    {
        BoxCollider box = g.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    public static AudioManager Audio()
    {
        GameObject g = Make("AudioManager", Vector3.zero);
        AudioManager audio = Fill(Add<AudioManager>(g));
        audio.audioSource = Add<AudioSource>(g);
        return audio;
    }

    /// <summary>The player: a CharacterController, its control, rays and a camera at eye height.</summary>
    public static GameObject Player(Vector3 position)
    {
        player = Make("Player", position, "Player");
        Add<CharacterController>(player);
        GameObject cam = Make("Main Camera", position + new Vector3(0, 0.8f, 0), "MainCamera");
        cam.transform.parent = player.transform;
        Add<Camera>(cam);
        FirstPersonController control = Add<FirstPersonController>(player);
        control.mouseLook.sensivitySlider = Add<Slider>(Make("SensivitySlider", Vector3.zero));
        Add<FpsRaycast>(player);
        Add<GroundCheckerRay>(player);
        return player;
    }

    public static void SplashScene()
    {
        Add<CursorManager>(Make("CursorManager", Vector3.zero));
        Add<splashScreenLoader>(Make("SplashScreen", Vector3.zero));
    }

    /// <summary>The intro: the cutscene, the player, and the teleport 20 units ahead.</summary>
    public static void IntroScene()
    {
        Audio();
        Add<CursorManager>(Make("CursorManager", Vector3.zero));
        Player(new Vector3(0, 1, 0));
        GameObject canvas = Make("GameCanvas", Vector3.zero);

        cutscene = Add<StartCutscenes>(Make("Cutscene", Vector3.zero));
        cutscene.player = player;
        cutscene.gameCanvas = canvas;
        Fill(cutscene);

        GameObject teleport = Make("Teleport", new Vector3(0, 1, 20));
        Box(teleport, new Vector3(4, 4, 2), true);
        Add<AudioSource>(teleport);
        TeleportMain main = Add<TeleportMain>(teleport);
        main.player = player;
        main.myCanvas = canvas;
        Fill(main);
    }

    /// <summary>Main: the player on the floor, home far behind, and a neighbour patrolling two points.</summary>
    public static void MainScene()
    {
        Audio();
        Add<Electricity>(Make("Electricity", Vector3.zero));
        Box(Make("Floor", new Vector3(0, -0.25f, 0), "floor"), new Vector3(200, 0.5f, 200));
        GameObject home = Make("HomePoint", new Vector3(0, 0, -60));
        Player(new Vector3(6, 1, 22));
        Add<GameManager>(Make("GameManager", Vector3.zero)).spawnPoint = home.transform;

        GameObject body = Make("Neighbor", new Vector3(0, 1, 0), "Neighbor");
        Add<Animator>(body);
        Add<NavMeshAgent>(body);
        Box(body, new Vector3(1, 2, 1));
        neighbor = Add<Neighbor>(body);
        neighbor.player = player;
        neighbor.homePoint = home;
        neighbor.patrolPoint = new[] { Make("Patrol1", new Vector3(0, 1, 20)).transform, Make("Patrol2", new Vector3(0, 1, -20)).transform };
    }
}
