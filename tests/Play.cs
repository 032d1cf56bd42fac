using System.Linq;
using UnityEngine;
using UnityEngine.PlayerLoop;
using Xunit;

// The tests share the engine stand-in's global state (scene, time, input), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a cleared engine and plays as a player would.</summary>
public abstract class Play
{
    protected Play() => Host.Reset();

    protected static void Frames(float seconds, float dt = 0.02f) => Host.Run(seconds, dt);

    /// <summary>Presses a button for one frame and lets it go.</summary>
    protected static void Press(string button)
    {
        Input.SetButton(button, true);
        Host.Step();
        Input.SetButton(button, false);
        Host.Step();
    }

    protected static bool Played(string clip) => AudioSource.played.Any(c => c.name == clip);
}
