/*
 * Builds small scenes in code through Scenes and Host, drives them by setting axes and buttons or
 * by launching moving boxes, then checks outcomes through sounds recorded in AudioSource.played,
 * Animator triggers, component flags and positions. One pair of tests covers the SecretCam camera:
 * it notices the walking player only while Electricity is on, and an Obj ball that reaches its
 * child body stops it for good. Two tests cover TrapManager, which places Trap copies at three of
 * the four points. Those traps either hold the player or are sprung by an Obj. The last pair
 * covers a MyHousesc house that counts Obj hits across visits and then removes itself.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.UI;
using Xunit;

public class CameraTrapHouseTests : Play
{
    static readonly Vector3[] points = { new Vector3(-15, 0, 10), new Vector3(-5, 0, 10), new Vector3(5, 0, 10), new Vector3(15, 0, 10) };

    /// <summary>
    /// A half-unit solid box carrying Obj and a Rigidbody. The tests count on it travelling along
    /// its velocity: in Hit it starts at x 1.6 moving at -20 per second, so within 0.2 s it has
    /// crossed the house box, which spans x -1 to 1.
    /// </summary>
    static GameObject Ball(Vector3 at, Vector3 velocity)
    {
        GameObject g = Scenes.Make("Ball", at);
        Scenes.Box(g, Vector3.one * 0.5f);
        Scenes.Add<Obj>(g);
        Scenes.Add<Rigidbody>(g).velocity = velocity;
        return g;
    }

    /// <summary>
    /// The axis is set back to 0 afterwards, so later frames do not keep walking the player.
    /// </summary>
    static void Walk(float vertical, float seconds)
    {
        Input.SetAxis("Vertical", vertical);
        Frames(seconds);
        Input.SetAxis("Vertical", 0);
    }

    /// <summary>
    /// The camera's 2-unit trigger box spans z 5 to 7 in front of the player at the origin. The
    /// body is parented through the parent setter, so it keeps its world spot at height 3. That is
    /// where the ball in the first test, launched at (0, 3, 3) with speed 10 along z, meets it.
    /// </summary>
    static SecretCam CamScene()
    {
        Scenes.Audio();
        Scenes.Add<Electricity>(Scenes.Make("Electricity", Vector3.zero));
        Scenes.Player(new Vector3(0, 1, 0));
        GameObject cam = Scenes.Make("SecretCam", new Vector3(0, 1, 6));
        Scenes.Box(cam, new Vector3(2, 2, 2), true);
        Scenes.Add<Animator>(cam);
        GameObject body = Scenes.Make("CamBody", new Vector3(0, 3, 6));
        body.transform.parent = cam.transform;
        Scenes.Box(body, Vector3.one);
        Scenes.Add<SecretCamCollider>(body);
        return Scenes.Add<SecretCam>(cam);
    }

    static Trap[] TrapScene()
    {
        Scenes.Audio();
        // The tagged Neighbor object is placed at z -50, well away from the traps.
        Scenes.Make("Neighbor", new Vector3(0, 1, -50), "Neighbor");
        Scenes.Add<Image>(Scenes.Make("PressImage", Vector3.zero, "pressImage"));
        Scenes.Player(new Vector3(0, 1, -20));
        // A child of the player placed 1.5 ahead and 1 below it. Its world position is where the
        // last trap test expects a thrown trap to be set again.
        Scenes.Make("playerlegpoint", new Vector3(0, 0, -18.5f)).transform.parent = Scenes.player.transform;
        GameObject prefab = Host.Prefab("Trap");
        Scenes.Add<Trap>(prefab);
        Scenes.Add<Obj>(prefab);
        Scenes.Add<Animator>(prefab);
        // The prefab gets a trigger box and a solid box of the same size.
        Scenes.Box(prefab, new Vector3(1, 0.5f, 1), true);
        Scenes.Box(prefab, new Vector3(1, 0.5f, 1));
        TrapManager manager = Scenes.Add<TrapManager>(Scenes.Make("TrapManager", Vector3.zero));
        manager.trapObj = prefab;
        manager.trapPoint = points.Select(p => Scenes.Make("TrapPoint", p).transform).ToList();
        // Lets TrapManager spawn its traps before they are collected.
        Frames(0.1f);
        return Object.FindObjectsOfType<Trap>();
    }

    static bool PressImage() => GameObject.FindWithTag("pressImage").GetComponent<Image>().enabled;

    [Fact]
    public void PlayerIsSeenByThePoweredCameraAndAnObjKnocksItDownForGood()
    {
        SecretCam cam = CamScene();
        Walk(1, 1);
        Assert.True(Played("CameraDetect"));
        Assert.Contains("cam", cam.GetComponent<Animator>().triggers);
        Assert.True(cam.SeePlayer);
        // The camera still sees the player 3.5 s after the walk, but not 4.1 s after it.
        Frames(3.5f);
        Assert.True(cam.SeePlayer);
        Frames(0.6f);
        Assert.False(cam.SeePlayer);

        Ball(new Vector3(0, 3, 3), new Vector3(0, 0, 10));
        Frames(0.5f);
        Assert.True(Played("cameraDown"));
        Assert.False(cam.work);
        // Cleared so that the final check only sees sounds from the walks that follow.
        AudioSource.played.Clear();
        Walk(-1, 1);
        Walk(1, 1);
        Assert.False(Played("CameraDetect"));
    }

    [Fact]
    public void CameraWithoutPowerSeesNothing()
    {
        SecretCam cam = CamScene();
        Electricity.Instance.electricity = false;
        Walk(1, 1);
        Assert.Empty(AudioSource.played);
        Assert.Empty(cam.GetComponent<Animator>().triggers);
        Assert.False(cam.SeePlayer);
    }

    [Fact]
    public void ThreeTrapsSpawnAndOneHoldsThePlayerUntilFiveJumps()
    {
        Trap[] traps = TrapScene();
        // Three distinct positions, each taken from points, so no two traps share a point.
        Assert.Equal(3, traps.Select(t => t.transform.position).Distinct().Count());
        Assert.All(traps, t => Assert.Contains(t.transform.position, points));

        Transform player = Scenes.player.transform;
        player.position = traps[0].transform.position + new Vector3(0, 1, -3);
        // The axis is left at 1 to the end, so the player walks on as soon as the fifth jump frees
        // it, which the last check measures.
        Input.SetAxis("Vertical", 1);
        Frames(1);
        Assert.True(PressImage());
        Assert.True(Played("bearTrapSound"));
        Vector3 held = player.position;
        // Four jumps leave the held position exactly unchanged and the prompt still shown.
        for (int i = 0; i < 4; i++) Press("Jump");
        Assert.Equal(held, player.position);
        Assert.True(PressImage());
        Press("Jump");
        Assert.False(PressImage());
        Frames(0.2f);
        Assert.True(player.position.z > held.z + 0.5f);
    }

    [Fact]
    public void TrapSprungByAnObjCatchesNoOneAndIsSetAgainByAShortWeakThrow()
    {
        Trap trap = TrapScene()[0];
        Vector3 at = trap.transform.position;
        Ball(at + new Vector3(0, 3, 0), new Vector3(0, -10, 0));
        Frames(0.5f);
        // A sprung trap has stopped working but has Obj enabled and a Rigidbody, so the player can
        // walk over it.
        Assert.False(trap.work);
        Assert.True(trap.GetComponent<Obj>().enabled);
        Assert.NotNull(trap.GetComponent<Rigidbody>());

        Transform player = Scenes.player.transform;
        player.position = at + new Vector3(0, 1, -3);
        Walk(1, 1);
        Assert.False(PressImage());
        Assert.True(player.position.z > at.z + 1.5f);

        player.position = at + new Vector3(0, 1, -1.6f);
        // Holds MY at -9 for a second before Interact. The trap is then thrown with Throw held for
        // only 0.04 s.
        Input.SetAxis("MY", -9);
        Frames(1);
        Input.SetAxis("MY", 0);
        Press("Interact");
        Input.SetButton("Throw", true);
        Frames(0.04f);
        Input.SetButton("Throw", false);
        Frames(0.1f);
        Assert.True(trap.work);
        Assert.Equal(GameObject.Find("playerlegpoint").transform.position, trap.transform.position);
    }

    /// <summary>
    /// Set by House so the tests can read which sprite the sign shows.
    /// </summary>
    static SpriteRenderer sign;
    static readonly Sprite one = new Sprite(), two = new Sprite();

    static GameObject House()
    {
        Scenes.Player(new Vector3(0, 1, 0));
        GameObject house = Scenes.Make("House", new Vector3(0, 1, 10));
        Scenes.Box(house, new Vector3(2, 2, 2), true);
        MyHousesc quest = Scenes.Add<MyHousesc>(house);
        quest.houseSource = Scenes.Add<AudioSource>(house);
        quest.tickSound = new AudioClip("tickSound");
        quest.questSprite = sign = Scenes.Add<SpriteRenderer>(Scenes.Make("Sign", Vector3.zero));
        quest.noTick = new Sprite();
        quest.OneTick = one;
        quest.TwoTick = two;
        return house;
    }

    static void Hit()
    {
        Ball(new Vector3(1.6f, 1, 10), new Vector3(-20, 0, 0));
        Frames(0.2f);
    }

    /// <summary>
    /// Puts the player at two positions, each held for one Host.Step.
    /// </summary>
    static void Visit()
    {
        Scenes.player.transform.position = new Vector3(0, 1, 4);
        Host.Step();
        Scenes.player.transform.position = new Vector3(0, 1, 7);
        Host.Step();
    }

    [Fact]
    public void HouseTicksOnArrivalAndAfterThreeHitsThenGoes()
    {
        GameObject house = House();
        Walk(1, 1.5f);
        Assert.Same(one, sign.sprite);
        Assert.True(Played("tickSound"));
        Hit();
        Visit();
        Hit();
        Visit();
        Hit();
        Assert.Same(two, sign.sprite);
        Assert.Equal(2, AudioSource.played.Count(c => c.name == "tickSound"));
        // The house is still there 2.7 s after the third hit and gone 0.2 s later.
        Frames(2.7f);
        Assert.True(house);
        Frames(0.2f);
        Assert.False(house);
    }

    [Fact]
    public void HouseCountsOneHitAVisit()
    {
        House();
        // The extra Hit counts once with the one before it, so the sign shows one after the second
        // visit's hit and two only after a third visit and hit.
        Visit();
        Hit();
        Hit();
        Visit();
        Hit();
        Assert.Same(one, sign.sprite);
        Visit();
        Hit();
        Assert.Same(two, sign.sprite);
    }
}
