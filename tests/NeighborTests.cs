/*
 * Exercises the neighbour and the second chaser, Winston, in the main scene: patrol, chase and
 * catch, footsteps, doors, cupboard and bed hideouts, thrown objects, traps and a secret camera.
 * Helpers place the player along the z axis relative to the neighbour, build hideouts, doors,
 * traps and rocks from plain objects, and then run frames. Chase state is read from neighborMOD,
 * from the triggers recorded on the Animator, from the "neighborCaughtTimer" preference and from
 * played clips. Waiting loops are bounded by Time.time so that a missing event fails an assertion
 * instead of hanging.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.PlayerLoop;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class NeighborTests : Play
{
    static Neighbor N => Scenes.neighbor;
    static GameObject P => Scenes.player;
    static Animator Anim => N.GetComponent<Animator>();

    /// <summary>
    /// Puts the player dz along z from the neighbour; a negative dz places the player behind it.
    /// </summary>
    static void Near(float dz) => P.transform.position = N.transform.position + new Vector3(0, 0, dz);

    /// <summary>
    /// Builds a 2 x 2 x 2 trigger hideout at z 9, puts the player seven ahead of the neighbour and
    /// confirms after one frame that the chase has begun.
    /// </summary>
    static T Hideout<T>() where T : Component, new()
    {
        GameObject g = Scenes.Make(typeof(T).Name, new Vector3(0, 1, 9));
        Scenes.Box(g, new Vector3(2, 2, 2), true);
        T hideout = Scenes.Add<T>(g);
        Near(7);
        Frames(0.02f);
        Assert.Equal(Neighbor.modes.FOLLOW, N.neighborMOD);
        return hideout;
    }

    static Cupboard HiddenInCupboard()
    {
        Cupboard cupboard = Hideout<Cupboard>();
        cupboard.neighborWaitPoint = Scenes.Make("WaitPoint", new Vector3(0, 1, 7)).transform;
        // Moving the player to z 8.5 places it inside the hideout's box, after the chase has
        // started.
        P.transform.position = new Vector3(0, 1, 8.5f);
        return cupboard;
    }

    /// <summary>
    /// The door root carries the lock and the Animator, while its thin child leaf is tagged "Door"
    /// and has the collider; NeighborRay is added to the neighbour so it can react to that leaf.
    /// </summary>
    static Animator Door(float z, bool locked)
    {
        GameObject door = Scenes.Make("Door", new Vector3(0, 1, z));
        Scenes.Add<DoorStandard>(door).Lockeded = locked;
        GameObject leaf = Scenes.Make("Leaf", door.transform.position, "Door");
        leaf.transform.parent = door.transform;
        Scenes.Box(leaf, new Vector3(2, 2, 0.2f));
        Scenes.Add<NeighborRay>(N.gameObject);
        return Scenes.Add<Animator>(door);
    }

    /// <summary>From 14 behind the neighbour, picks up a rock 2 ahead, holds Throw, lets go and waits for the hit.</summary>
    static void Throw(float hold)
    {
        Scenes.MainScene();
        Near(-14);
        GameObject rock = Scenes.Make("Rock", P.transform.position + new Vector3(0, 0.8f, 2));
        Scenes.Box(rock, new Vector3(0.5f, 0.5f, 0.5f));
        Scenes.Add<Rigidbody>(rock);
        Scenes.Add<Obj>(rock);
        Press("Interact");
        Input.SetButton("Throw", true);
        Frames(hold);
        Input.SetButton("Throw", false);
        while (!Anim.triggers.Any(t => t.StartsWith("hit")) && Time.time < 3) Frames(0.02f);
    }

    [Fact]
    public void NeighbourPatrolsThenChasesAndCatchesThePlayer()
    {
        Scenes.MainScene();
        P.transform.position = new Vector3(60, 1, 0);
        // With the player far off, the neighbour stands still from 9.2 s to 12 s and is moving
        // along +z by 12.5 s.
        Frames(9.2f);
        Vector3 stop = N.transform.position;
        Frames(2.8f);
        Assert.Equal(stop, N.transform.position);
        Frames(0.5f);
        Assert.True(N.transform.position.z > stop.z);

        // Nine ahead starts a chase within 0.1 s at speed 7, the chase music loops by 0.6 s, and
        // by 1.1 s the catch has set the timer and fired "attack".
        Near(9);
        Frames(0.1f);
        Assert.Equal(Neighbor.modes.FOLLOW, N.neighborMOD);
        Assert.Equal(7, N.speed);
        Frames(0.5f);
        AudioSource music = AudioManager.Instance.audioSource;
        Assert.True(music.isPlaying && music.loop && music.clip.name == "chaseSound");
        Frames(0.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("neighborCaughtTimer"));
        Assert.Contains("attack", Anim.triggers);
    }

    /// <summary>
    /// A second chaser sharing the main neighbour's home and patrol points, so both use the same
    /// route.
    /// </summary>
    static WinstonNeighbor Winston(Vector3 at)
    {
        GameObject body = Scenes.Make("Winston", at);
        Scenes.Add<Animator>(body);
        Scenes.Add<NavMeshAgent>(body);
        WinstonNeighbor w = Scenes.Add<WinstonNeighbor>(body);
        w.player = P;
        w.homePoint = N.homePoint;
        w.patrolPoint = N.patrolPoint;
        return w;
    }

    [Fact]
    public void WinstonChasesAndCatchesThePlayerAndTakesItsControl()
    {
        Scenes.MainScene();
        // Starting eight behind the player, Winston follows within 0.1 s and catches within a
        // further 1.2 s, which disables the player's controller.
        WinstonNeighbor w = Winston(new Vector3(60, 1, -8));
        Animator anim = w.GetComponent<Animator>();
        P.transform.position = new Vector3(60, 1, 0);
        Frames(0.1f);
        Assert.Equal(WinstonNeighbor.modes.FOLLOW, w.neighborMOD);
        Assert.Equal(7, w.speed);
        Frames(1.2f);
        Assert.Contains(anim.triggers, t => t == "attack" || t == "attack2");
        Assert.False(P.GetComponent<FirstPersonController>().enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("neighborCaughtTimer"));
    }

    [Fact]
    public void FootstepsPaceWithWalkingAndRunning()
    {
        Scenes.MainScene();
        NeighborFootStep steps = Scenes.Fill(Scenes.Add<NeighborFootStep>(N.gameObject));
        steps.audioSource = Scenes.Add<AudioSource>(N.gameObject);
        Near(8);
        Frames(0.02f);
        // Moving the player away after the chase starts lets the footsteps run on; the gaps
        // expected are 1 s between the first two steps and 0.4 s between the last two.
        P.transform.position = new Vector3(15, 1, 15);
        float[] times = new float[4];
        for (int i = 0; i < 4; i++)
        {
            while (AudioSource.played.Count(c => c.name.StartsWith("foot")) <= i && Time.time < 3) Frames(0.02f);
            times[i] = Time.time;
        }
        Assert.Equal(new[] { "foot1", "foot2", "foot1", "foot2" }, AudioSource.played.Where(c => c.name.StartsWith("foot")).Select(c => c.name));
        Assert.Equal(1, times[1] - times[0], 3);
        Assert.Equal(0.4f, times[3] - times[2], 3);
    }

    [Fact]
    public void NeighbourOpensAnUnlockedDoorAheadButNotALockedOne()
    {
        Scenes.MainScene();
        Animator door = Door(1, true);
        Frames(0.1f);
        Assert.False(door.GetBool("openDoor"));
        door.GetComponent<DoorStandard>().Lockeded = false;
        // Unlocking alone is enough: one more frame sets openDoor.
        Frames(0.02f);
        Assert.True(door.GetBool("openDoor"));
    }

    [Fact]
    public void PlayerInACupboardIsFetchedAndTheRoundRestarts()
    {
        Scenes.MainScene();
        Cupboard cupboard = HiddenInCupboard();
        // Up to 200 frames, four seconds, for the cupboard catch.
        for (int i = 0; i < 200 && !Anim.triggers.Contains("catch"); i++) Frames(0.02f);
        Assert.True(Vector3.Distance(cupboard.neighborWaitPoint.position, N.transform.position) < 0.5f);
        // At the catch the neighbour stands within 0.5 of the wait point and faces +z toward the
        // cupboard.
        Assert.Equal(1, N.transform.forward.z, 3);
        Assert.Contains("catch", Anim.triggers);
        // The player is still in the cupboard at 0.96 s and has been moved to the home point by
        // 1.0 s.
        Frames(0.96f);
        Assert.Equal(8.5f, P.transform.position.z);
        Frames(0.04f);
        Assert.Equal(N.homePoint.transform.position, P.transform.position);
        Assert.True(N.neighborMOD == Neighbor.modes.IDLE && !N.CupboardCatch);

        // Catches open again only 4 s after the restart.
        Near(-2);
        Frames(3.9f);
        Assert.DoesNotContain("attack", Anim.triggers);
        Assert.Equal(0, PlayerPrefs.GetInt("neighborCaughtTimer"));
        Frames(2);
        Assert.Contains("attack", Anim.triggers);
    }

    [Fact]
    public void WinstonLeavesAHiddenPlayerToTheChasingNeighbour()
    {
        Scenes.MainScene();
        WinstonNeighbor w = Winston(new Vector3(0, 1, -1));
        HiddenInCupboard();
        // After one second the main neighbour holds the cupboard catch, while Winston keeps
        // following.
        Frames(1);
        Assert.True(N.CupboardCatch);
        Assert.False(w.CupboardCatch);
        Assert.Equal(WinstonNeighbor.modes.FOLLOW, w.neighborMOD);
    }

    [Fact]
    public void PlayerUnderABedIsCaughtAfterThreeAndAHalfSeconds()
    {
        Scenes.MainScene();
        Bed bed = Hideout<Bed>();
        bed.neighborWaitPos = Scenes.Make("WaitPos", new Vector3(0, 1, 7)).transform;
        P.transform.position = new Vector3(0, 1, 8.5f);
        // Under the bed the catch comes between 3.5 s and 3.56 s, and the player is home a second
        // later.
        Frames(3.5f);
        Assert.DoesNotContain("catch2", Anim.triggers);
        Frames(0.06f);
        Assert.Contains("catch2", Anim.triggers);
        Frames(1);
        Assert.Equal(N.homePoint.transform.position, P.transform.position);
    }

    [Fact]
    public void ChaseEndsWhenThePlayerNearsHome()
    {
        Scenes.MainScene();
        Near(8);
        Frames(0.6f);
        Assert.True(AudioManager.Instance.audioSource.isPlaying);
        // Moving the player to z -45 ends the chase within three frames and stops the music.
        P.transform.position = new Vector3(0, 1, -45);
        Frames(0.06f);
        Assert.Equal(Neighbor.modes.IDLE, N.neighborMOD);
        Assert.False(AudioManager.Instance.audioSource.isPlaying);
    }

    [Fact]
    public void ThrownObjectsStaggerOrKnockDownTheNeighbour()
    {
        // A 0.5 s hold brings "hit": the neighbour idles at 1.2 s and is following again by 1.4 s.
        Throw(0.5f);
        Assert.Contains("hit", Anim.triggers);
        Frames(1.2f);
        Assert.Equal(Neighbor.modes.IDLE, N.neighborMOD);
        Frames(0.2f);
        Assert.Equal(Neighbor.modes.FOLLOW, N.neighborMOD);

        Host.Reset();
        // A 1.4 s hold brings "hitfall": the neighbour stays down and still for 2.8 s, then wakes
        // by 3.0 s at chase speed 7.
        Throw(1.4f);
        Assert.Contains("hitfall", Anim.triggers);
        Vector3 down = N.transform.position;
        Frames(2.8f);
        Assert.Equal(Neighbor.modes.FALL, N.neighborMOD);
        Assert.Equal(down, N.transform.position);
        Frames(0.2f);
        Assert.Contains("wake", Anim.triggers);
        Assert.Equal(7, N.speed);
    }

    [Fact]
    public void WorkingTrapHoldsTheNeighbourForFiveSeconds()
    {
        Scenes.MainScene();
        P.transform.position = new Vector3(60, 1, 0);
        Frames(0.1f);
        Trap trap = SetTrap(new Vector3(0, 1, -4));
        GameObject g = trap.gameObject;
        while (N.neighborMOD != Neighbor.modes.STUCK && Time.time < 3) Frames(0.02f);
        Assert.Equal(Neighbor.modes.STUCK, N.neighborMOD);
        // The neighbour is held 0.9 to 1 from the trap, and the trap's work flag is cleared once
        // it has sprung.
        Assert.InRange(Vector3.Distance(g.transform.position, N.transform.position), 0.9f, 1);
        Assert.False(trap.work);
        Frames(0.02f);
        // The position is taken one frame after STUCK, once the hold has begun.
        Vector3 held = N.transform.position;
        Frames(4.9f);
        Assert.Equal(held, N.transform.position);
        // The hold lasts about five seconds: still with agent speed 0 at 4.9 s and moving again by
        // 5.1 s.
        Assert.Equal(0, N.GetComponent<NavMeshAgent>().speed);
        Frames(0.2f);
        Assert.NotEqual(held, N.transform.position);
    }

    static Trap SetTrap(Vector3 at)
    {
        GameObject g = Scenes.Make("Trap", at);
        Scenes.Add<Animator>(g);
        Scenes.Box(g, Vector3.one, true);
        // The trap gets both a trigger box and a solid box, and Trap is added last, after its
        // Animator, boxes and Obj.
        Scenes.Box(g, Vector3.one);
        Scenes.Add<Obj>(g);
        Scenes.Add<Image>(Scenes.Make("PressImage", Vector3.zero, "pressImage"));
        return Scenes.Add<Trap>(g);
    }

    /// <summary>Sets a trap 4 ahead of a neighbour that is chasing the player 9 ahead.</summary>
    static void TrapMidChase(Transform neighbour)
    {
        P.transform.position = neighbour.position + new Vector3(0, 0, -9);
        Trap trap = SetTrap(neighbour.position + new Vector3(0, 0, -4));
        // The do-while always runs at least one frame, then stops once the trap springs or 3 s
        // pass.
        do Frames(0.02f); while (trap.work && Time.time < 3);
    }

    [Fact]
    public void TrapsHoldBothNeighboursMidChase()
    {
        Scenes.MainScene();
        TrapMidChase(N.transform);
        Assert.Equal(Neighbor.modes.STUCK, N.neighborMOD);

        Host.Reset();
        Scenes.MainScene();
        // The second half repeats the chase with only Winston active.
        N.gameObject.SetActive(false);
        WinstonNeighbor w = Winston(new Vector3(0, 1, 0));
        w.gameObject.tag = "Neighbor";
        TrapMidChase(w.transform);
        Assert.Equal(WinstonNeighbor.modes.STUCK, w.neighborMOD);
    }

    [Fact]
    public void SecretCameraThatSeesThePlayerStartsAChase()
    {
        Scenes.MainScene();
        GameObject cam = Scenes.Make("SecretCam", new Vector3(60, 1, 40));
        Scenes.Box(cam, new Vector3(2, 2, 2), true);
        Scenes.Add<Animator>(cam);
        Scenes.Add<SecretCam>(cam);
        P.transform.position = new Vector3(60, 1, 0);
        // For one second, with the player far from the camera's box, the neighbour stays idle.
        Frames(1);
        Assert.Equal(Neighbor.modes.IDLE, N.neighborMOD);
        P.transform.position = cam.transform.position;
        // Stepping into the camera's trigger starts a chase within two frames.
        Frames(0.04f);
        Assert.Equal(Neighbor.modes.FOLLOW, N.neighborMOD);
    }
}
