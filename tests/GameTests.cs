/*
 * Drives the game through Program.Command as a player would, then checks the printed screen and
 * the objects' state. Each test starts over with Begin and the start button. Static state such as
 * the score survives between tests, so any test that reads the score sets it first. Main is run
 * once on redirected console streams to check command handling and quitting.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so that the tests run one after another: the score and the scene are static.
public class GameTests
{
    static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

    static GameObject[] Dogs() => Engine.objects.Where(o => o.name == "Dog").ToArray();

    static string Run(string line) => Program.Command(line);

    static void StartGame()
    {
        Program.Begin();
        Run("start");
    }

    [Fact]
    public void MenuStartLoadsTheGameQuitEndsTheProgramAndOtherLinesChangeNothing()
    {
        var stdout = Console.Out;
        var output = new StringWriter();
        // Neither "jump" nor "retry" on the menu is followed by a screen. The "start" after their
        // messages is the menu screen printed by quit, and the last line is never read.
        Console.SetIn(new StringReader("jump\nretry\nquit\nstart\n"));
        Console.SetOut(output);
        Program.Main();
        Console.SetOut(stdout);
        // The flag is static, so it is cleared before any later Main.
        Application.hasQuit = false;
        Assert.Contains("Unknown command: jump\nThis screen has no retry button\nstart", output.ToString());
        Assert.DoesNotContain("Player", output.ToString());
        StartGame();
        Assert.NotNull(Find("Player"));
    }

    [Fact]
    public void MoveAxesMoveAndTurnThePlayerWhichKeepsItsFacingWhenIdle()
    {
        StartGame();
        var player = Find("Player");
        var input = player.GetComponent<InputHandler>();
        var facing = Quaternion.LookRotation(new Vector3(1, 0, 0.5f));
        Run("mouse 3 4");
        // moveSpeed is 5 units a second; a second is sixteen frames.
        Run("move 1 0.5 16");
        Assert.Equal(new Vector2(1, 0.5f), input.InputVector);
        Assert.Equal(new Vector3(3, 4, 0), input.Mouseposition);
        Assert.Equal(facing, player.transform.rotation);
        Run("move 0 0 4");
        // Moving at 5 units a second for one second along (1, 0.5) gives (5, 2.5). The four idle
        // frames add nothing.
        Assert.Equal(new Vector3(5, 0, 2.5f), player.transform.position);
        Assert.Equal(facing, player.transform.rotation);
    }

    [Fact]
    public void CameraFollowsThePlayerAtTheStartingOffset()
    {
        StartGame();
        var player = Find("Player").transform;
        var camera = Find("Camera").transform;
        var offset = camera.position - player.position;
        Run("move -1 1 16");
        Run("move 0 0 30");
        // The camera is measured after thirty idle frames, once the player has stopped.
        Assert.True((camera.position - player.position - offset).magnitude < 1e-3f);
    }

    [Fact]
    public void SpawnerPutsEightDogsOnlyOnSpawnPointsOneAndUp()
    {
        // Ten runs, because the spawner picks points with Random.
        for (int run = 0; run < 10; run++)
        {
            StartGame();
            Run("move 0 0 12");
            // Skip(1) drops Spawn 0 by relying on the scene's list order.
            var points = Engine.objects.Where(o => o.name.StartsWith("Spawn ")).Skip(1).Select(o => o.transform.position);
            Assert.Equal(8, Dogs().Length);
            Assert.All(Dogs(), dog => Assert.Contains(dog.transform.position, points));
        }
    }

    [Fact]
    public void PlayerEnteringADogRemovesItScores150AndRespawnsOneAndOtherCollidersDoNothing()
    {
        ScoringSystem.theScore = 0;
        StartGame();
        // Eight dogs on three points: some touch each other.
        Assert.Contains("SCORE: 0", Run("move 0 0 12"));
        Assert.Equal(8, Dogs().Length);
        var dog = Dogs()[0];
        // The player moves 0.3125 units a frame along x from the origin. It comes within one unit
        // of this dog after four frames, far from the spawn points.
        dog.transform.position = new Vector3(2, 0, 0);
        Assert.Contains("SCORE: 150", Run("move 1 0 16"));
        // The spawner's count drops, so it puts a new dog in.
        Assert.DoesNotContain(dog, Engine.objects);
        Assert.Equal(8, Dogs().Length);
    }

    [Fact]
    public void TimerCountsDownToEndGameWhichShowsTheScoreAndRetryStartsAgainFromZero()
    {
        StartGame();
        Assert.Contains("Timer (0.00, 0.00, 0.00) 00:30", Run("move 0 0 1"));
        Assert.Contains("00:29", Run("move 0 0 16"));
        // Each second takes one frame more: the next one starts on the frame after.
        Assert.Contains("00:10", Run("move 0 0 339"));
        // Second k ends on frame 17k, so 00:29 shows at frame 17 and 00:09 at frame 357, which is
        // 17 × 21.
        Assert.Contains("00:09", Run("move 0 0 1"));
        ScoringSystem.theScore = 300;
        // Brings the total to 511 frames, one past the 510 that thirty seconds of 17 frames take,
        // so EndGame has loaded.
        Assert.Contains("Your Score: 300", Run("move 0 0 154"));
        // Retry reloads the Game scene, whose Player appears on the screen printed after the
        // click.
        Assert.Contains("Player", Run("retry"));
        Assert.Contains("SCORE: 0", Run("move 0 0 1"));
    }
}
