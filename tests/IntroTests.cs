/*
 * Plays the intro scene and its helpers as a player would. The tests cover the first-run cutscene,
 * the skip offered once the "oldgame" preference is set, the teleport and UFO sequences that hide
 * the player and load the next scene, and the language manager that rewrites its labels from a
 * stored preference. The sequence tests read timing by splitting runs of Frames around each cue,
 * so each pair of checks brackets when a sound or scene change happens.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class IntroTests : Play
{
    [Fact]
    public void FirstRunPlaysTheWholeCutsceneThenGivesControlBack()
    {
        Scenes.IntroScene();
        StartCutscenes cut = Scenes.cutscene;
        // After 1.1 s of a first run, the skip canvas, the player and the game canvas are all
        // still off.
        Frames(1.1f);
        Assert.False(cut.skipCanvas.activeSelf);
        Assert.False(Scenes.player.activeSelf);
        Assert.False(cut.gameCanvas.activeSelf);
        // The cutscene object is still active at 27.9 s and gone at 28.1 s, so control returns
        // within that window.
        Frames(26.8f);
        Assert.True(Played("carCrash") && Played("ufoSound"));
        Assert.True(cut.gameObject.activeSelf);
        Frames(0.2f);
        Assert.False(cut.gameObject.activeSelf);
        Assert.True(Scenes.player.activeSelf && cut.gameCanvas.activeSelf && cut.GameCar.activeSelf);
        // The first run stores 15, the value the later-run tests seed beforehand.
        Assert.Equal(15, PlayerPrefs.GetInt("oldgame"));
    }

    [Fact]
    public void ALaterRunOffersTheSkipWhichEndsTheCutsceneAtOnce()
    {
        PlayerPrefs.SetInt("oldgame", 15);
        Scenes.IntroScene();
        StartCutscenes cut = Scenes.cutscene;
        Frames(0.1f);
        Assert.True(cut.skipCanvas.activeSelf);
        Assert.True(Cursor.visible);

        cut.SkipBTN();
        // Thirty seconds is longer than the whole cutscene, so the absent carCrash shows the skip
        // cut the sequence off, not that it had not yet played.
        Frames(30);
        Assert.False(cut.gameObject.activeSelf);
        Assert.True(Scenes.player.activeSelf && cut.gameCanvas.activeSelf && cut.GameCar.activeSelf);
        Assert.False(Cursor.visible);
        Assert.False(Played("carCrash"));
        Assert.Equal(15, PlayerPrefs.GetInt("oldgame"));
    }

    [Fact]
    public void WalkingIntoTheTeleportPlaysTheShipSequenceAndLoadsMain()
    {
        PlayerPrefs.SetInt("oldgame", 15);
        Scenes.IntroScene();
        TeleportMain teleport = Object.FindObjectOfType<TeleportMain>();
        Frames(0.1f);
        Scenes.cutscene.SkipBTN();
        Input.SetAxis("Vertical", 1);
        while (Scenes.player.activeSelf) Frames(0.02f);

        Assert.True(teleport.animCamera.activeSelf && teleport.DarkNeighbor.activeSelf && teleport.spaceShip.activeSelf);
        Assert.False(teleport.myCanvas.activeSelf);
        Assert.True(Played("shipCome"));
        // The neighbour cue lands between 3.3 and 3.5 s, the pass and tension sounds by 6.2 s, and
        // Main loads between 13.6 and 13.8 s.
        Frames(3.3f);
        Assert.False(Played("neighborDownSpaceShip"));
        Frames(0.2f);
        Assert.True(Played("neighborDownSpaceShip"));
        Frames(2.7f);
        Assert.True(Played("spaceshipPass") && Played("tension"));
        Frames(7.4f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Frames(0.2f);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WalkingIntoTheUfoTakesControlAndLoadsTheSpaceship()
    {
        Scenes.Audio();
        GameObject player = Scenes.Player(new Vector3(0, 1, 0));
        GameObject ufo = Scenes.Make("Ufo", new Vector3(0, 1, 5));
        // A 4 x 4 x 2 trigger five ahead of the player, reached by walking along Vertical.
        Scenes.Box(ufo, new Vector3(4, 4, 2), true);
        UfoManager manager = Scenes.Fill(Scenes.Add<UfoManager>(ufo));
        Input.SetAxis("Vertical", 1);
        while (manager.myCam.activeSelf) Frames(0.02f);

        Assert.False(player.GetComponent<FirstPersonController>().enabled);
        Assert.False(manager.myCanvas.activeSelf);
        Assert.True(manager.animCam.activeSelf);
        // The robot appears by 2.1 s, the laugh by 3.4 s, the light and spray by 6.4 s, and the
        // spaceship scene loads by 8.4 s after the camera switch.
        Frames(2.1f);
        Assert.True(manager.myRobot.activeSelf);
        Frames(1.3f);
        Assert.True(Played("roboticLaugh"));
        Frames(3);
        Assert.True(Played("light") && manager.LightningSpray.activeSelf);
        Frames(2);
        Assert.Equal("spaceship", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Gives every public field of the manager a new Text holding a placeholder, so a test can see
    /// which labels were rewritten; SetValue throws if any public field cannot take a Text.
    /// </summary>
    static Text[] Labels(MainLanguageManager manager) =>
        typeof(MainLanguageManager).GetFields().Select(f =>
        {
            Text label = Scenes.Add<Text>(Scenes.Make(f.Name, Vector3.zero));
            label.text = "scene text";
            f.SetValue(manager, label);
            return label;
        }).ToArray();

    [Fact]
    public void TheStoredLanguageFillsAllElevenLabels()
    {
        // Index 2 selects the set whose skip and respawn strings are checked below.
        PlayerPrefs.SetInt("language", 2);
        MainLanguageManager manager = Scenes.Add<MainLanguageManager>(Scenes.Make("Language", Vector3.zero));
        Text[] labels = Labels(manager);
        Frames(0.02f);
        // The count pins the manager at eleven public fields, so adding one changes this test.
        Assert.Equal(11, labels.Length);
        Assert.DoesNotContain(labels, l => l.text == "scene text");
        Assert.Equal("Geç", manager.skipTxt.text);
        Assert.Equal("Uykuya Dal", manager.respawnTxt.text);
    }

    [Fact]
    public void AnUnknownLanguageLeavesTheLabelsAsTheyWere()
    {
        // With 12, none of the stored sets applies and every placeholder survives.
        PlayerPrefs.SetInt("language", 12);
        Text[] labels = Labels(Scenes.Add<MainLanguageManager>(Scenes.Make("Language", Vector3.zero)));
        Frames(0.02f);
        Assert.All(labels, l => Assert.Equal("scene text", l.text));
    }
}
