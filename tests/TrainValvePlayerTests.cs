/*
 * Tests the player's controls and the puzzles the player operates by looking and pressing
 * Interact: three cables that start a train, a lever that cuts its power, three valves that fill
 * water and unlock a yellow door, and movement, looking, carrying and throwing. The constructor
 * places a player and audio after the base class resets the engine, and Train or Valves then
 * builds a row of targets at x 0, 4, 8 and 12. Interact moves the player to a target's x and
 * presses, and the results are read from materials, Animator state, sprites, played clips and
 * component fields.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class TrainValvePlayerTests : Play
{
    TrainCableController cables;
    TrainControlLever lever;
    valve[] valves;
    ValveController control;
    WaterLevelInfo info;
    Animator door;
    /// <summary>
    /// Four separate sprites, so Assert.Same can tell the water levels apart.
    /// </summary>
    Sprite[] levels = { new Sprite(), new Sprite(), new Sprite(), new Sprite() };

    public TrainValvePlayerTests()
    {
        Scenes.Player(new Vector3(0, 1, 0));
        Scenes.Audio();
    }

    /// <summary>
    /// Targets sit at height 1.8 and two ahead along z with a unit box, so the player at (x, 1, 0)
    /// reaches the target in its column.
    /// </summary>
    static GameObject Target(string name, float x, float z = 2)
    {
        GameObject g = Scenes.Make(name, new Vector3(x, 1.8f, z));
        Scenes.Box(g, Vector3.one);
        return g;
    }

    static void Interact(float x)
    {
        Scenes.player.transform.position = new Vector3(x, 1, 0);
        Press("Interact");
    }

    static int Count(string clip) => AudioSource.played.Count(c => c.name == clip);

    void Train()
    {
        GameObject train = Scenes.Make("Train", new Vector3(0, 0, 50));
        Scenes.Add<AudioSource>(train);
        cables = Scenes.Add<TrainCableController>(Scenes.Make("Cables", Vector3.zero));
        cables.trainAnim = Scenes.Add<Animator>(train);
        string[] colours = { "red", "blue", "white" };
        for (int i = 0; i < 3; i++)
        {
            string c = colours[i];
            // Only the second cable end is a reachable target; the first sits at z 5 with no
            // collider.
            GameObject end = Scenes.Make(c + "Cable", new Vector3(4 * i, 0, 5)), end2 = Target(c + "Cable2", 4 * i);
            Scenes.Add<Renderer>(end);
            Scenes.Add<Renderer>(end2);
            // Fields are set by name, so each colour needs Cable, Cable2, Real and Emission fields
            // on the controller.
            typeof(TrainCableController).GetField(c + "Cable").SetValue(cables, end);
            typeof(TrainCableController).GetField(c + "Cable2").SetValue(cables, end2);
            typeof(TrainCableController).GetField(c + "Real").SetValue(cables, Scenes.Make(c + "Real", new Vector3(4 * i, 1, -1)));
            typeof(TrainCableController).GetField(c + "Emission").SetValue(cables, new Material(c + "Emission"));
        }
        GameObject g = Target("Lever", 12);
        Scenes.Add<Animator>(g);
        lever = Scenes.Add<TrainControlLever>(g);
        lever.player = Scenes.player.GetComponent<FpsRaycast>();
        lever.trainAnim = cables.trainAnim;
        lever.trainCable = cables;
    }

    void Valves()
    {
        string[] names = { "valve", "valve2", "valve3" };
        valves = new valve[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject g = Target(names[i], 4 * i, 1.2f);
            Scenes.Add<Animator>(g);
            valves[i] = Scenes.Add<valve>(g);
            // The enum is cast from i, so valve i gets the i-th member.
            valves[i].myValve = (valve.valves)i;
        }
        GameObject water = Scenes.Make("Water", Vector3.zero);
        control = Scenes.Add<ValveController>(water);
        (control.valve1, control.valve2, control.valve3) = (valves[0], valves[1], valves[2]);
        control.waterLevelSprite = Scenes.Add<SpriteRenderer>(water);
        (control.waterLevel0, control.waterLevel1, control.waterLevel2, control.waterLevel3) = (levels[0], levels[1], levels[2], levels[3]);
        info = Scenes.Fill(Scenes.Add<WaterLevelInfo>(water));
        GameObject yellow = Scenes.Make("YellowDoor", new Vector3(0, 0, 30));
        door = Scenes.Add<Animator>(yellow);
        YellowKeyOpenBTN button = Scenes.Add<YellowKeyOpenBTN>(Target("YellowButton", 12));
        button.player = Scenes.player.GetComponent<FpsRaycast>();
        button.yellowDoor = Scenes.Add<DoorStandard>(yellow);
    }

    [Fact]
    public void ThreeCablesStartTheTrainAndTheLeverSwitchesItOffAndOn()
    {
        Train();
        Frames(0.1f);
        Assert.False(cables.trainAnim.enabled);
        for (int i = 0; i < 3; i++) Interact(4 * i);
        // Unity objects test false once destroyed, so this checks that all three real cables have
        // been removed.
        Assert.False(cables.redReal || cables.blueReal || cables.whiteReal);
        Assert.Same(cables.redEmission, cables.redCable.GetComponent<Renderer>().material);
        Assert.Same(cables.blueEmission, cables.blueCable2.GetComponent<Renderer>().material);
        Assert.Same(cables.whiteEmission, cables.whiteCable2.GetComponent<Renderer>().material);
        Assert.Equal(3, Count("shortElectiricty"));
        Assert.True(cables.trainAnim.enabled && cables.trainAnim.GetComponent<AudioSource>().enabled);
        // Three cable sounds but a single horn: the train starts once, on the third cable.
        Assert.Equal(1, Count("trainHorn"));

        Interact(12);
        Assert.True(Played("electricityOFF"));
        // Each lever use toggles: the first cuts the power and stops the train, the second
        // restores both.
        Assert.False(lever.GetComponent<Animator>().GetBool("elec"));
        Assert.False(cables.trainAnim.enabled);
        Interact(12);
        Assert.True(Played("electricityON"));
        Assert.True(lever.GetComponent<Animator>().GetBool("elec"));
        Assert.True(cables.trainAnim.enabled);
    }

    [Fact]
    public void TheLeverBeforeTheTrainStartsSwitchesOnlyItself()
    {
        Train();
        Interact(12);
        Assert.False(lever.trainGo);
        Assert.True(Played("electricityOFF"));
        Interact(12);
        Assert.True(lever.trainGo);
        Assert.True(Played("electricityON"));
        // Before the cables are done, the lever toggles trainGo and plays its sounds but neither
        // starts the train nor sounds the horn.
        Assert.False(cables.trainAnim.enabled);
        Assert.False(Played("trainHorn"));
    }

    [Fact]
    public void ThreeOpenValvesFillTheWaterAndTheYellowButtonOpensTheDoor()
    {
        Valves();
        string[] triggers = { "open", "open2", "open3" };
        for (int i = 0; i < 3; i++)
        {
            Interact(4 * i);
            Assert.Equal(triggers[i], valves[i].anim.triggers.Single());
            // Each valve opened moves the water sprite up one level, so valve i shows level i + 1.
            Assert.Same(levels[i + 1], control.waterLevelSprite.sprite);
        }
        Assert.Equal(3, Count("valveSound"));
        Assert.True(info.accesMessage.activeSelf);
        Assert.False(info.errorMessage.activeSelf);
        Interact(12);
        Assert.True(door.GetBool("openDoor"));
        Assert.True(Played("accessSound"));
    }

    [Fact]
    public void OneOrTwoValvesGiveNoAccessAndTheYellowButtonErrs()
    {
        Valves();
        Interact(8);
        Interact(8);
        // A second use of the same valve fires its trigger again but neither replays the sound nor
        // raises the water.
        Assert.Equal(2, valves[2].anim.triggers.Count);
        Assert.Equal(1, Count("valveSound"));
        Assert.Same(levels[1], control.waterLevelSprite.sprite);
        Interact(0);
        // Two open valves reach level 2 and still deny access, so the button plays the error and
        // leaves the door shut.
        Assert.Same(levels[2], control.waterLevelSprite.sprite);
        Assert.False(control.valveAccess);
        Assert.True(info.errorMessage.activeSelf);
        Assert.False(info.accesMessage.activeSelf);
        Interact(12);
        Assert.True(Played("errorSound"));
        Assert.False(Played("accessSound"));
        Assert.False(door.GetBool("openDoor"));
    }

    [Fact]
    public void TheAxesWalkTurnAndTiltThePlayerScaledByTheSlider()
    {
        Transform body = Scenes.player.transform, cam = Camera.main.transform;
        Slider slider = body.GetComponent<FirstPersonController>().mouseLook.sensivitySlider;
        slider.maxValue = 8;
        slider.value = 3;
        Frames(0.02f);
        // The slider reads 5 after one frame, not the 3 it was given.
        Assert.Equal(5, slider.value);
        Input.SetAxis("Vertical", 1);
        Frames(1);
        Input.SetAxis("Vertical", 0);
        Input.SetAxis("Horizontal", 1);
        Frames(1);
        Input.SetAxis("Horizontal", 0);
        Assert.Equal(5, body.position.z, 3);
        // One second on each axis moves the body five units, so walking covers 5 units per second.
        Assert.Equal(5, body.position.x, 3);

        Input.SetAxis("MX", 1);
        Frames(1);
        Assert.Equal(5, body.eulerAngles.y, 2);
        slider.value = 2;
        Frames(1);
        // Yaw per second follows the slider: 5 degrees at 5, then 2 more at 2, giving 7.
        Assert.Equal(7, body.eulerAngles.y, 2);
        Input.SetAxis("MX", 0);
        Input.SetAxis("MY", 100);
        Frames(3);
        Assert.Equal(1, cam.forward.y, 3);
        // The large MY input tilts only the camera, which ends looking straight up while the body
        // stays level.
        Assert.Equal(0, body.forward.y, 3);
    }

    [Fact]
    public void AnObjIsPickedUpCarriedAndThrownAlongTheView()
    {
        GameObject box = Scenes.Make("Box", new Vector3(0, 1.8f, 2.5f));
        Scenes.Box(box, new Vector3(0.5f, 0.5f, 0.5f));
        Rigidbody body = Scenes.Add<Rigidbody>(box);
        Obj obj = Scenes.Add<Obj>(box);
        Press("Interact");
        Assert.Equal("Box", obj.movingObj);
        Input.SetAxis("MX", 100);
        Frames(0.1f);
        Input.SetAxis("MX", 0);
        Transform cam = Camera.main.transform;
        // After turning, the carried box stays 1.5 ahead of the camera along its view.
        Assert.Equal(0, Vector3.Distance(cam.position + cam.forward * 1.5f, box.transform.position), 3);

        Input.SetButton("Throw", true);
        Frames(1);
        // One second holding Throw charges the saved force to about 1000.
        Assert.Equal(1000, obj.throwForceSAVED, 1f);
        Input.SetButton("Throw", false);
        Host.Step();
        Assert.True(obj.throwded);
        // On release the velocity is the view direction times force times 0.02, so 1000 gives a
        // speed of 20.
        Assert.Equal(0, Vector3.Distance(cam.forward * obj.throwForceSAVED * 0.02f, body.velocity), 2);
        Host.Step();
        // The carried name is cleared one step after the throw.
        Assert.Equal("", obj.movingObj);
    }
}
