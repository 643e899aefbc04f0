/*
 * Drives the game through Program.Command and the engine, as the console host does, and checks
 * what it prints and the state it leaves. Console output goes to a StringWriter, and Said returns
 * and empties it, so each check sees only what was printed since the last call. Level starts a
 * test in the first game level with its scripts started. Go places the player and runs one
 * command, so the next fixed step finds any overlap with a trap or pickup box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scripts and the stand-in engine keep static state: the tests run one at a time, in one class.
public class GameTests
{
    private readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // xUnit makes a new instance for each test, so each test captures output into its own
        // writer.
        Console.SetOut(output);
    }

    private static GameObject Player => GameObject.Find("Player");

    private static GameManager Manager => UnityEngine.Object.FindObjectOfType<GameManager>();

    private static int Scene => SceneManager.GetActiveScene().buildIndex;

    private static void Run(string command) => Assert.True(Program.Command(command));

    // A fresh start, in scene 1 with its scripts started.
    private void Level()
    {
        Engine.Reset(Program.Scenes);
        // GoNext requests scene 1, which loads at the end of that frame; the next frame sends
        // Start to the level's scripts, and Said then drops the loading output.
        Run("press GoNext");
        Run("hold 1");
        Said();
    }

    private static void Go(float x, float z, string command = "hold 1")
    {
        Player.transform.position = new Vector3(x, 0, z);
        Run(command);
    }

    private string Said()
    {
        string said = output.ToString();
        output.GetStringBuilder().Clear();
        return said;
    }

    [Fact]
    public void StartMenuShowsLoadingAndLoadsTheLevel()
    {
        Engine.Reset(Program.Scenes);
        Run("press GoNext");
        Assert.Contains("Loading shown", Said());
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void WalkingMovesTurnsAndPlaysItsSound()
    {
        Level();
        Run("hold 60 Horizontal=1");
        // The first frame's fixed step runs before Update reads the axis.
        Assert.Equal(59 * 10 * 0.02f, Player.transform.position.x, 3);
        Assert.Equal(Quaternion.LookRotation(new Vector3(1, 0, 0)).y, Player.transform.GetChild(0).rotation.y, 2);
        Assert.True(Player.GetComponent<Animator>().GetBool("IsWalking"));
        Assert.Contains("sound Deplacement starts", Said());
        // Input is released between commands, so this frame has no axis and walking stops.
        Run("hold 1");
        Assert.False(Player.GetComponent<Animator>().GetBool("IsWalking"));
        Assert.Contains("sound Deplacement stops", Said());
        Player.GetComponent<MovementPlayer>().CanMove = false;
        Go(0, 0, "hold 10 Horizontal=1");
        Assert.Equal(0, Player.transform.position.x);
    }

    [Fact]
    public void CameraFollowsInsideItsBorders()
    {
        Level();
        Go(3, 0.9f);
        Assert.Equal("(3.00, 10.00, 0.90)", GameObject.Find("Main Camera").transform.position.ToString());
        Go(-5, 5);
        Assert.Equal("(2.50, 10.00, 1.02)", GameObject.Find("Main Camera").transform.position.ToString());
    }

    [Fact]
    public void DeathOnEntryCostsOneLifeAndLoadsTheNextScene()
    {
        Level();
        GameManager gameManager = Manager;
        Go(-12, 3);
        Assert.Equal(new[] { "Lives text 8", "Mort de banane", "sound MortBanane starts", "Player plays DeadBanana" }, Said().Split('\n', StringSplitOptions.RemoveEmptyEntries));
        Assert.False(Player.GetComponent<MovementPlayer>().CanMove);
        // Stepping off and back on while dead costs no second life. Counting the death frame,
        // NextLevel plays on frame 101 and scene 2 loads at the end of frame 151, which is why
        // later tests hold 151 frames per death.
        Go(-12, 0);
        Go(-12, 3, "hold 98");
        Assert.Equal(8, gameManager.numberOfLifes);
        Assert.DoesNotContain("NextLevel", Said());
        Run("hold 1");
        Assert.Contains("Canvas plays NextLevel", Said());
        Run("hold 49");
        Assert.Equal(1, Scene);
        Run("hold 1");
        Assert.Equal(2, Scene);
        Assert.Same(gameManager, Manager);
        Assert.Equal(8, gameManager.numberOfLifes);
        Assert.False(gameManager.playerIsDead);
    }

    [Theory]
    [InlineData(-6, "Bag hidden")]
    [InlineData(3, "Mort de Baies")]
    public void TrapsThatNeedE(float x, string seen)
    {
        Level();
        // Five frames on the trap without E cost nothing; one frame with E held kills.
        Go(x, 3, "hold 5");
        Assert.Equal(9, Manager.numberOfLifes);
        Go(x, 3, "hold 1 E");
        Assert.Equal(8, Manager.numberOfLifes);
        Assert.Contains(seen, Said());
    }

    [Theory]
    [InlineData("Rateau", -9, "", "Player plays Electrocution")]
    [InlineData("Baton", 6, " E", "Hive plays fallRushe")]
    [InlineData("Partition", 15, "", "Guitar plays ThrowGuitare")]
    public void ItemsArePickedUpAndKillOnlyWhenHeld(string objet, float x, string key, string seen)
    {
        Level();
        // With E held and no item, none of the three traps kills, as the check of 9 lives below
        // shows.
        Go(x, 3, "hold 5 E");
        Go(GameObject.Find("PickUp" + objet).transform.position.x, -3, "hold 1 E");
        Assert.Equal(9, Manager.numberOfLifes);
        Assert.Contains("PickUp" + objet + " hidden\n" + objet + " shown", Said());
        // While the item is held, Cable and Guitar kill on entry but the hive still waits for E;
        // for the first two, the next visit finds the player already dead, so lives stay at 8.
        Go(x, 3, "hold 5");
        Assert.Equal(key == "" ? 8 : 9, Manager.numberOfLifes);
        Go(x, 3, "hold 1" + key);
        Assert.Equal(8, Manager.numberOfLifes);
        string said = Said();
        Assert.Contains(objet + " hidden", said);
        Assert.Contains(seen, said);
    }

    [Theory]
    [InlineData(-3, "Bridge destroyed")]
    [InlineData(9, "Spider plays fallSpider")]
    [InlineData(12, "Car plays Vroum")]
    public void TrapsOnEntryPlayTheirOwnPart(float x, string seen)
    {
        Level();
        // At x = -3 the player overlaps both Bridge and Fall, yet lives drop by one only.
        Go(x, 3);
        Assert.Contains(seen, Said());
        Assert.Equal(8, Manager.numberOfLifes);
    }

    [Fact]
    public void MusicChangesAtNineSixThreeAndZeroLives()
    {
        Level();
        Assert.True(AudioManager.current.sounds[0].source.isPlaying);
        Dictionary<int, string> themes = new Dictionary<int, string> { [6] = "Nuit stops Aube starts", [3] = "Aube stops Jour starts", [0] = "Jour stops Paradis starts" };
        // Each pass dies at the banana and waits 151 frames for the next scene, so at 8 lives the
        // scene is 2 and at 0 it is 10; at -1 it stays 10, the last in the build list.
        for (int lives = 8; lives >= -1; lives--)
        {
            Go(-12, 3, "hold 151");
            string said = Said();
            Assert.Equal(themes.GetValueOrDefault(lives, ""), string.Join(" ", Regex.Matches(said, @"(Nuit|Aube|Jour|Paradis) \w+").Select(m => m.Value)));
            Assert.Equal(lives, Manager.numberOfLifes);
            Assert.Equal(Math.Min(10, 10 - lives), Scene);
        }
    }

    [Fact]
    public void SoundsAndSingletons()
    {
        Level();
        AudioManager.current.PlayAudio("Puffs");
        AudioManager.current.StopAudio("Puffs");
        AudioManager.current.PlayAudio("Inconnu");
        AudioManager.current.StopAudio("Inconnu");
        Assert.Equal("sound Puffs starts\nsound Puffs stops\n", Said());
        GameManager gameManager = Manager;
        GameManager.PlayerDied();
        SceneManager.LoadScene(2);
        Run("hold 1");
        // Scene 2 builds its own GameManager and AudioManager, those copies are destroyed, and the
        // first GameManager stays.
        Assert.Contains("GameManager destroyed\nAudioManager destroyed", Said());
        Assert.Same(gameManager, Manager);
        // After the scripts' delete method runs, the next load brings a fresh GameManager back at
        // 9 lives.
        Run("press delete");
        SceneManager.LoadScene(3);
        Run("hold 1");
        Assert.NotSame(gameManager, Manager);
        Assert.Equal(9, Manager.numberOfLifes);
    }

    [Fact]
    public void PauseFreezesThePlayerAndTheDeathTimer()
    {
        Level();
        // Escape reads as pressed down only on the first of the two frames, so the pause toggles
        // once.
        Run("hold 2 Escape");
        Assert.Contains("PauseMenuUI shown", Said());
        Assert.Equal(0, Time.timeScale);
        // With timeScale at 0 no fixed step runs, so the axis moves nothing.
        Run("hold 10 Horizontal=1");
        Assert.Equal(0, Player.transform.position.x);
        Run("hold 1 Escape");
        Assert.Equal(1, Time.timeScale);
        Go(-12, 3);
        Run("hold 1 Escape");
        // Paused frames add no scaled time, so the wait after the death does not advance and the
        // scene stays 1 however long the pause lasts.
        Run("hold 200");
        Assert.Equal(1, Scene);
        Run("press Resume");
        Assert.False(Manager.gameIsPaused);
        Run("hold 150");
        Assert.Equal(2, Scene);
        Run("press QuitGame");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void PuffsPlaysWithE()
    {
        Level();
        Go(6, -3, "hold 5");
        Assert.DoesNotContain("Puffs", Said());
        Go(6, -3, "hold 1 E");
        Assert.Contains("sound Puffs starts", Said());
    }

    [Fact]
    public void LampBlinksUntilClicked()
    {
        Level();
        Material material = GameObject.Find("Lamp").GetComponent<Renderer>().material;
        List<float> intensities = new List<float>();
        // 120 frames span 2.4 s of game time, with definedLoopTime set to 1 in Level.
        for (int i = 0; i < 120; i++)
        {
            Run("hold 1");
            intensities.Add(material.GetColor("_EmissionColor").r);
        }
        Assert.InRange(intensities.Min(), 0f, 0.03f);
        Assert.InRange(intensities.Max(), 0.97f, 1);
        Assert.True(material.IsKeywordEnabled("_EMISSION"));
        Run("click Lamp");
        Color stopped = material.GetColor("_EmissionColor");
        Run("hold 60");
        Assert.False(material.IsKeywordEnabled("_EMISSION"));
        Assert.Equal(stopped, material.GetColor("_EmissionColor"));
    }

    [Fact]
    public void GameManagerStatics()
    {
        Engine.Reset(Program.Scenes);
        // In the menu no GameManager exists; the static methods still run and the game does not
        // count as over.
        GameManager.PlayerDied();
        GameManager.PlayerWon();
        Assert.False(GameManager.IsGameOver());
        Level();
        GameManager.PlayerWon();
        Assert.True(GameManager.IsGameOver());
    }

    [Fact]
    public void MortUnknownAndRepeatedMethods()
    {
        Level();
        Player.GetComponent<Mort>().mort("Inconnu");
        Assert.Equal("Mort par défaut\n", Said());
        Run("hold 151");
        Assert.Equal(2, Scene);
        Mort mort = Player.GetComponent<Mort>();
        mort.mort("Banane");
        Said();
        // The null call still shows the banana animation from the previous call.
        mort.mort(null);
        Assert.Contains("Player plays DeadBanana", Said());
    }
}
