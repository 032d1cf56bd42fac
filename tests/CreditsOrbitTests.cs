/*
 * Drives the credits scene's pieces through simulated input. It covers an orbiting camera zoomed
 * by scroll wheel and keypad and turned by right-drag, credit buttons and sliders clicked by
 * screen position, and a trigger volume that loads a level. Each test builds only the objects it
 * needs with the shared Make, Add and Box helpers, sets input state, then advances time with
 * Frames or Host.Step before asserting.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.PlayerLoop;
using UnityEngine.SceneManagement;
using Xunit;
using static Scenes;

public class CreditsOrbitTests : Play
{
    /// <summary>
    /// Builds an event system, a camera at the origin carrying the orbit script, and a target at
    /// the given point; the starting distance comes from the script itself, which the first test's
    /// trace takes to be 10.
    /// </summary>
    static SmoothMouseOrbit Orbit(Vector3 target)
    {
        Add<EventSystem>(Make("EventSystem", Vector3.zero));
        SmoothMouseOrbit orbit = Add<SmoothMouseOrbit>(Make("Camera", Vector3.zero));
        orbit.target = Make("Target", target).transform;
        return orbit;
    }

    /// <summary>
    /// A full click: the button is held at the given screen point for one step and released on the
    /// next, so press and release arrive in separate frames.
    /// </summary>
    static void Click(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.SetMouseButton(0, true);
        Host.Step();
        Input.SetMouseButton(0, false);
        Host.Step();
    }

    [Fact]
    public void ScrollAndKeypadZoomAndDragOrbitsAroundTheTarget()
    {
        SmoothMouseOrbit orbit = Orbit(new Vector3(5, 0, 0));
        Input.SetAxis("Mouse ScrollWheel", 1);
        // At the 0.02 s default, 0.06 s is three frames of scroll, which is the 10 -> 7 drop in
        // the trace below at one unit per frame.
        Frames(0.06f);
        Input.SetAxis("Mouse ScrollWheel", 0);
        Input.SetKey(KeyCode.KeypadMinus, true);
        Host.Step();
        Input.SetKey(KeyCode.KeypadMinus, false);
        Input.SetMouseButton(1, true);
        Input.SetAxis("Mouse X", 1);
        Frames(0.36f);
        Input.SetMouseButton(1, false);
        Frames(4);
        // Zoomed 10 -> 7 -> 8 and turned 18 x 5 = 90 degrees: 8 units along -x from the target.
        Assert.Equal(-3, orbit.transform.position.x, 3);
        Assert.Equal(0, orbit.transform.position.z, 3);
    }

    [Fact]
    public void ZoomStopsAtItsLimitsOvershootingByAtMostOneStep()
    {
        SmoothMouseOrbit orbit = Orbit(Vector3.zero);
        orbit.distance = 3.5f;
        Input.SetKey(KeyCode.KeypadPlus, true);
        // Ten frames of KeypadPlus from 3.5 bring the distance only to 2.5, a single step, so
        // zooming in halts after one step past its lower limit.
        Frames(0.2f);
        Input.SetKey(KeyCode.KeypadPlus, false);
        Assert.Equal(2.5, orbit.transform.position.magnitude, 3);
        Input.SetAxis("Mouse ScrollWheel", -1);
        // Fifty frames of scroll-out at one unit each would reach 52.5 from 2.5; ending at 20.5
        // shows that the upper limit halts the zoom the same way.
        Frames(1);
        Assert.Equal(20.5, orbit.transform.position.magnitude, 3);
    }

    [Fact]
    public void CreditButtonsOpenTheirAddressesAndSlidersTurnTheShaft()
    {
        LightShaftGenerator shaft = Add<LightShaftGenerator>(Make("Window", Vector3.zero));
        Add<credits>(Make("Credits", Vector3.zero)).window = shaft.transform;
        string[] urls = { "http://model-portfolio.example/portfolio", "http://studio-blog.example/p/what-is-the-studio.html",
            "https://www.assetstore.unity3d.com/#/content/13196", "http://forum.unity3d.com/threads/214905-Light-shaft-system" };
        for (int i = 0; i < 4; i++)
        {
            // The buttons are stacked 20 pixels apart from y 10, so click i reaches the i-th
            // address in the array.
            Click(10, 10 + 20 * i);
            Assert.Equal(urls[i], Application.openedURL);
        }
        Click(150, 130);
        Click(50, 155);
        Click(0, 180);
        // Three clicks at different x on rows 130, 155 and 180 set the shaft's rotation, and all
        // three components are checked together.
        Assert.Equal(new Vector3(1.5f, -1.5f, -3), shaft.DynRot);
    }

    [Fact]
    public void AnythingEnteringTheTriggerLoadsItsLevel()
    {
        GameObject exit = Make("NextLevel", new Vector3(0, 0, 5));
        Box(exit, Vector3.one * 2, true);
        Add<nextLvl>(exit).lvl = "lvl2";
        GameObject crate = Make("Crate", Vector3.zero);
        Box(crate, Vector3.one);
        // If the Box sizes are full extents, the crate's front face at z 0.5 meets the volume's
        // near face at z 4 after 3.5 / 5 = 0.7 s, which falls between the checks at 0.6 s and 0.8
        // s.
        Add<Rigidbody>(crate).velocity = new Vector3(0, 0, 5);
        Frames(0.6f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Frames(0.2f);
        Assert.Equal("lvl2", SceneManager.GetActiveScene().name);
    }
}
