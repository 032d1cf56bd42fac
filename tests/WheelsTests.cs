/*
 * Exercises wheel spinning, painting and model swapping through the Play test base, which builds
 * scene objects with Make and Add and advances time with Frames and Host.Step. Three helpers
 * assemble the fixtures. Part hangs a renderer with named materials under a parent, Painter wires
 * a ChangeColor to a two-wheel SpinEffect, and Spinner gives a SpinInput_Custom a chosen number of
 * wheels. Each test drives simulated keys, mouse clicks or button events, steps the host so
 * components update, then checks speeds, rotations, colours, wiring or list order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class WheelsTests : Play
{
    /// <summary>
    /// Creates a child object at the origin with a Renderer whose materials are new instances built
    /// from the given names, in the same order, so a test can pick one out by index.
    /// </summary>
    static Renderer Part(string name, Transform parent, params string[] materials)
    {
        GameObject g = Make(name, Vector3.zero);
        g.transform.parent = parent;
        Renderer r = Add<Renderer>(g);
        r.materials = System.Array.ConvertAll(materials, m => new Material(m));
        return r;
    }

    /// <summary>
    /// Each of the two wheels has a spokes renderer with two materials, Tyre at index 0 and Spokes
    /// at index 1, so the colour test can check that only the second one is painted.
    /// </summary>
    static ChangeColor Painter()
    {
        SpinEffect effect = Add<SpinEffect>(Make("Effect", Vector3.zero));
        effect.matSpokes = new Material("Spokes");
        effect.wheels = new SpinWheel[2];
        for (int i = 0; i < 2; i++)
        {
            SpinWheel w = effect.wheels[i] = Add<SpinWheel>(Make("Wheel", Vector3.zero));
            w.rim = Part("Rim", w.transform, "Rim");
            // The rim starts green, so a later colour assertion proves that a button changed it
            // rather than leaving a default.
            w.rim.material.color = Color.green;
            w.rimCenter = Part("RimCenter", w.transform, "RimCenter");
            w.spokes = Part("Spokes", w.transform, "Tyre", "Spokes");
        }
        ChangeColor paint = Fill(Add<ChangeColor>(Make("ChangeColor", Vector3.zero)));
        paint.effect = effect;
        // Reflection fills every public Button field of ChangeColor with a new Button, so tests
        // can invoke onClick on any of them without naming each field here.
        foreach (var f in typeof(ChangeColor).GetFields())
            if (f.FieldType == typeof(Button)) f.SetValue(paint, Add<Button>(Make(f.Name, Vector3.zero)));
        return paint;
    }

    /// <summary>
    /// Wheels here have no child renderers, so this fixture suits only tests that look at speed and
    /// rotation.
    /// </summary>
    static SpinInput_Custom Spinner(int wheels)
    {
        SpinInput_Custom input = Add<SpinInput_Custom>(Make("Input", Vector3.zero));
        input.wheels = new SpinWheel[wheels];
        for (int i = 0; i < wheels; i++) input.wheels[i] = Add<SpinWheel>(Make("Wheel", Vector3.zero));
        return input;
    }

    [Fact]
    public void ArrowsAndRepeatButtonsSpeedUpTurnAndSlowTheWheels()
    {
        SpinInput_Custom input = Spinner(2);
        var accel = Add<RepeatButton_Accelerate>(Make("Accelerate", Vector3.zero));
        var brake = Add<RepeatButton_Brake>(Make("Brake", Vector3.zero));
        accel.input = brake.input = input;

        // The key and the on-screen repeat button are held in turn for Frames(1) each, and
        // together they bring both wheels to 20, which shows that both sources feed the same
        // wheels.
        Input.SetKey(KeyCode.UpArrow, true);
        Frames(1);
        Input.SetKey(KeyCode.UpArrow, false);
        accel.OnPointerDown(null);
        Frames(1);
        accel.OnPointerUp(null);
        Host.Step();
        Assert.All(input.wheels, w => Assert.Equal(20, w.speed, 3));
        // Resetting the second wheel's rotation and stepping once shows that a single step turns
        // it about x by its current speed, from 20 to 20 degrees.
        input.wheels[1].transform.rotation = Quaternion.identity;
        Host.Step();
        Assert.Equal(20, input.wheels[1].transform.eulerAngles.x, 3);

        // Braking by key for 0.2 and by button for 0.1 takes the speed from 20 to 8, a drop of 12
        // over 0.3 of braking.
        Input.SetKey(KeyCode.DownArrow, true);
        Frames(0.2f);
        Input.SetKey(KeyCode.DownArrow, false);
        brake.OnPointerDown(null);
        Frames(0.1f);
        brake.OnPointerUp(null);
        Host.Step();
        Assert.All(input.wheels, w => Assert.Equal(8, w.speed, 3));
    }

    [Fact]
    public void WheelSpeedStaysBetweenZeroAndTheLimit()
    {
        SpinWheel wheel = Spinner(1).wheels[0];
        Input.SetKey(KeyCode.UpArrow, true);
        // A long hold must stop at the limit of 300 rather than pass it.
        Frames(31, 0.5f);
        Input.SetKey(KeyCode.UpArrow, false);
        Host.Step();
        Assert.Equal(300, wheel.speed);
        Input.SetKey(KeyCode.DownArrow, true);
        // Holding down afterwards must stop at zero rather than go negative.
        Frames(8, 0.5f);
        Input.SetKey(KeyCode.DownArrow, false);
        Host.Step();
        Assert.Equal(0, wheel.speed);
    }

    [Fact]
    public void PropellerTourbillonAndWhellSpin()
    {
        GameObject propeller = Make("Propeller", Vector3.zero);
        Rigidbody body = Add<Rigidbody>(propeller);
        SpinWheel propWheel = Add<SpinWheel>(propeller);
        Add<SpinInput_Propeller>(propeller);
        SpinWheel tourb = Add<SpinWheel>(Make("Tourbillon", Vector3.zero));
        Add<SpinInput_Tourbillon>(Make("TourbillonInput", Vector3.zero)).tourb = tourb;
        Transform whell = Add<Whell>(Make("Whell", Vector3.zero)).transform;

        // After the first step, before any input, the Whell already sits at 40 degrees about x.
        Host.Step();
        Assert.Equal(40, whell.eulerAngles.x, 3);
        Frames(0.08f);
        // At 0.1 s the swing is SmoothStep(0.2) * 360 = 37.44 degrees up, 12.74 more than a frame before.
        Assert.Equal(360 - 37.44, tourb.transform.eulerAngles.x, 0.01);
        // The tourbillon's speed is expected to be four times the per-frame swing increment.
        Assert.Equal(4 * 12.741, tourb.speed, 0.01);

        Input.SetKey(KeyCode.UpArrow, true);
        Frames(1);
        // One unit of holding up gives the propeller's Rigidbody an x angular velocity of 100,
        // while its own SpinWheel reports 98.
        Assert.Equal(100, body.angularVelocity.x, 3);
        Assert.Equal(98, propWheel.speed, 3);

        Input.SetKey(KeyCode.UpArrow, false);
        Input.SetKey(KeyCode.DownArrow, true);
        while (body.angularVelocity.x > 0 && Time.time < 3) Frames(0.02f);
        Assert.Equal(0, body.angularVelocity.x);
        Input.SetKey(KeyCode.DownArrow, false);
        // After release, a further 0.1 must leave the body at rest, so braking must not push it
        // into reverse.
        Frames(0.1f);
        Assert.Equal(0, body.angularVelocity.x);
    }

    [Fact]
    public void ColourButtonsPaintRimCentreAndSpokesAndWarnUntilSaved()
    {
        ChangeColor paint = Painter();
        Host.Step();
        Assert.False(paint.saveWarning.activeSelf);
        // The gray button is expected to give Color32(50, 50, 50, 255), not Color.gray.
        var presses = new (Button, Color)[] { (paint.red, Color.red), (paint.blue, Color.blue), (paint.yellow, Color.yellow), (paint.white, Color.white), (paint.gray, new Color32(50, 50, 50, 255)) };
        foreach (var (button, colour) in presses)
        {
            button.onClick.Invoke();
            Host.Step();
            // The save warning appears after each colour press and stays on until save is clicked.
            Assert.True(paint.saveWarning.activeSelf);
            foreach (SpinWheel w in paint.effect.wheels)
                Assert.Equal(new[] { colour, colour, colour, Color.white }, new[] { w.rim.material.color, w.rimCenter.material.color, w.spokes.materials[1].color, w.spokes.materials[0].color });
        }
        paint.save.onClick.Invoke();
        Host.Step();
        Assert.False(paint.saveWarning.activeSelf);
    }

    [Fact]
    public void ColourButtonsLockWhileAnyWheelTurns()
    {
        ChangeColor paint = Painter();
        Button[] buttons = { paint.red, paint.blue, paint.yellow, paint.white, paint.gray, paint.save };
        // Only the second wheel turns, which checks that one moving wheel is enough to lock all
        // six buttons, save included.
        paint.effect.wheels[1].speed = 5;
        Host.Step();
        Assert.All(buttons, b => Assert.False(b.interactable));
        paint.effect.wheels[1].speed = 0;
        Host.Step();
        Assert.All(buttons, b => Assert.True(b.interactable));
    }

    [Fact]
    public void GuiButtonSwapsTheModelUnderEveryParentAndWiresTheEffect()
    {
        SpinEffect effect = Add<SpinEffect>(Make("Effect", Vector3.zero));
        effect.wheels = new SpinWheel[2];
        SpinInput_Custom input = Spinner(2);
        SwapWheels swap = Add<SwapWheels>(Make("Swap", Vector3.zero));
        swap.effect = effect;
        swap.input = input;
        swap.parents = new Transform[2];
        var oldMaterials = new List<Material>();
        for (int i = 0; i < 2; i++)
        {
            // Parents sit 3 apart on x, and each current wheel sits one unit up inside its parent,
            // so the test can check that the new wheel keeps that local position.
            swap.parents[i] = Make("Parent", new Vector3(3 * i, 0, 0)).transform;
            Transform old = input.wheels[i].transform;
            old.parent = swap.parents[i];
            old.localPosition = Vector3.up;
            effect.wheels[i] = input.wheels[i];
            // The old tyre materials are kept so the test can later check that they are destroyed,
            // since a destroyed Unity object converts to false.
            oldMaterials.AddRange(Part("Tyre", old, "Tyre", "Tread").materials);
        }
        GameObject model = Host.Prefab("Sport");
        string[] parts = { "Rim", "Spokes", "SpokesSpin", "RimCenter" };
        foreach (string part in parts) Part(part, model.transform, part);
        // The prefab's SpokesSpin colour has full alpha, yet the assertion below expects the same
        // rgb with alpha 0 on the new wheel's shared material.
        model.transform.Find("SpokesSpin").GetComponent<Renderer>().material.color = new Color(0.1f, 0.2f, 0.3f);
        effect.standardShader = true;
        var sport = new SwapWheels.SwapWheel("Sport") { wheel = model, config = new TextAsset("cfg"), matRim = new Material("r"), matSpokes = new Material("s"), matSpokesSpin = new Material("ss"), matTyre = new Material("t"), matTread = new Material("tr"), matBrakeDisk = new Material("b") };
        swap.wheels = new List<SwapWheels.SwapWheel> { new SwapWheels.SwapWheel("Classic") { wheel = Host.Prefab("Classic") }, sport };

        // Holds the left mouse button for one step at x 50 and the given height, then releases it
        // for another step.
        void Click(float y)
        {
            Input.mousePosition = new Vector3(50, y, 0);
            Input.SetMouseButton(0, true);
            Host.Step();
            Input.SetMouseButton(0, false);
            Host.Step();
        }
        // The assertions below show that a click at 440 picks the Sport entry.
        Click(440);

        for (int i = 0; i < 2; i++)
        {
            // Each parent must end with exactly one child, so the old wheel is gone and the new
            // one is named Wheel.
            var wheel = (Transform)Assert.Single(swap.parents[i]);
            SpinWheel spin = wheel.GetComponent<SpinWheel>();
            Assert.Equal("Wheel", wheel.name);
            Assert.Equal(Vector3.up, wheel.localPosition);
            Assert.Same(spin, input.wheels[i]);
            Assert.Same(spin, effect.wheels[i]);
            // The new SpinWheel's renderer fields must point at the model's part renderers in the
            // listed order.
            Assert.Equal(System.Array.ConvertAll(parts, p => wheel.Find(p).GetComponent<Renderer>()), new[] { spin.rim, spin.spokes, spin.spokesSpin, spin.rimCenter });
            Assert.Equal(new Color(0.1f, 0.2f, 0.3f, 0), spin.spokesSpin.sharedMaterial.color);
        }
        Assert.All(oldMaterials, m => Assert.False(m));
        // The chosen entry's six materials and its config must be copied onto the SpinEffect.
        Assert.Equal(new[] { sport.matRim, sport.matSpokes, sport.matSpokesSpin, sport.matTyre, sport.matTread, sport.matBrakeDisk },
            new[] { effect.matRim, effect.matSpokes, effect.matSpokesSpin, effect.matTyre, effect.matTread, effect.matBrakeDisk });
        Assert.Same(sport.config, effect.loadConfig);
        // The effect stays disabled after a swap until ApplyChanges turns it back on.
        Assert.False(effect.enabled);
        swap.ApplyChanges();
        Assert.True(effect.enabled);

        // A model with none of the optional parts swaps in as well.
        Click(410);
        for (int i = 0; i < 2; i++)
        {
            SpinWheel spin = ((Transform)Assert.Single(swap.parents[i])).GetComponent<SpinWheel>();
            Assert.Same(spin, input.wheels[i]);
            Assert.Same(spin, effect.wheels[i]);
        }
    }

    [Fact]
    public void MoveUpAndDownSwapNeighboursButNotPastTheEnds()
    {
        SwapWheels swap = Add<SwapWheels>(Make("Swap", Vector3.zero));
        var (a, b, c) = (new SwapWheels.SwapWheel("a"), new SwapWheels.SwapWheel("b"), new SwapWheels.SwapWheel("c"));
        swap.wheels = new List<SwapWheels.SwapWheel> { a, b, c };
        // Moving the first entry up or the last entry down must leave the order unchanged.
        swap.MoveUp(a);
        swap.MoveDown(c);
        Assert.Equal(new[] { a, b, c }, swap.wheels);
        // Each move swaps the entry with its neighbour, so b moves up past a, and then a moves
        // down past c to the end.
        swap.MoveUp(b);
        Assert.Equal(new[] { b, a, c }, swap.wheels);
        swap.MoveDown(a);
        Assert.Equal(new[] { b, c, a }, swap.wheels);
    }
}
