using System;
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.SceneManagement;

// Plays the opening as a player would: splash, intro cutscene, a walk into the teleport, then Main,
// where the neighbour patrols, sees the player and gives chase. Prints each scene, sound and
// change of the neighbour's mode.
SceneManager.sceneLoaded += scene =>
{
    Console.WriteLine($"[{Time.time,6:F2}] scene {scene.name}");
    Input.SetAxis("Vertical", 0);
    if (scene.name == "intro") Scenes.IntroScene();
    if (scene.name == "Main") Scenes.MainScene();
};

Console.WriteLine("[  0.00] scene splash");
Scenes.SplashScene();

int sounds = 0;
Neighbor.modes? mode = null;
while (Time.time < 120)
{
    Host.Step();

    for (; sounds < AudioSource.played.Count; sounds++)
        Console.WriteLine($"[{Time.time,6:F2}] sound {AudioSource.played[sounds].name}");

    if (Scenes.cutscene != null && !Scenes.cutscene.gameObject.activeSelf && Scenes.player.activeSelf)
        Input.SetAxis("Vertical", 1);

    if (Scenes.neighbor && Scenes.neighbor.neighborMOD != mode)
    {
        mode = Scenes.neighbor.neighborMOD;
        Console.WriteLine($"[{Time.time,6:F2}] neighbour {mode}");
    }
    if (Scenes.neighbor && Scenes.neighbor.cathed)
    {
        Console.WriteLine($"[{Time.time,6:F2}] the neighbour caught the player");
        break;
    }
}
