/*
 * Drives the game scripts through Program.Load and Program.Play, just as the example host does,
 * and checks positions, sprites, gravity, timers, GUI text and the score file. Each test runs in a
 * fresh random temp folder with a "C:" subfolder as the working directory, so C:/Highscores.txt is
 * written there and deleted by Dispose. The scene is cleared per test, but statics such as
 * Physics.gravity are not reset here. All tests share that static state and the current directory,
 * so parallel runs are turned off.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs played as the example host plays them: levels built and loaded, frames run with keys and touches.
public class GameTests : IDisposable
{
    string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    string table = "C:/Highscores.txt";

    public GameTests()
    {
        Directory.CreateDirectory(Path.Combine(folder, "C:"));
        Directory.SetCurrentDirectory(folder);
        GameObject.scene.Clear();
    }

    public void Dispose()
    {
        // Leaves the folder before deleting it, so it is not the working directory while it goes.
        Directory.SetCurrentDirectory(Path.GetTempPath());
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// Finds the newest object with that name, as Find searches from the end, and returns its first
    /// component of type T. It throws if no such object exists.
    /// </summary>
    static T Script<T>(string name)
    {
        return (T) (object) GameObject.Find(name).GetComponent(typeof(T));
    }

    [Fact]
    public void PlayerRunsAndFacesTheWayOfGravity()
    {
        Program.Load(1);
        PlayerScript player = Script<PlayerScript>("Player");
        Program.Play("D");
        // One frame of speed 8 at 1/60 s moves the player 8/60. The following "2 A" line then
        // gives 8/60 − 2 × 8/60 = −8/60.
        Assert.Equal(8f / 60, player.transform.position.x, 5);
        Assert.Same(player.sprites[1], player.renderer.material);
        Program.Play("2 A");
        Assert.Equal(-8f / 60, player.transform.position.x, 5);
        Assert.Same(player.sprites[0], player.renderer.material);
        // With gravity switched, facing right uses sprite 3 and facing left uses sprite 2.
        Program.Play("gSwitch D");
        Assert.Same(player.sprites[3], player.renderer.material);
        Program.Play("A");
        Assert.Same(player.sprites[2], player.renderer.material);
    }

    [Fact]
    public void SpaceFlipsGravityOnlyOnTheFloorAndAGravitySwitchFlipsItToo()
    {
        Program.Load(1);
        Program.Play("Space");
        Assert.Equal(-20, Physics.gravity.y);
        // Touching the floor in one frame and pressing Space in the next, while still touching,
        // flips gravity. The "" frame ends the contact, so the next Space does nothing.
        Program.Play("Floor");
        Program.Play("Floor Space");
        Assert.Equal(20, Physics.gravity.y);
        Program.Play("");
        Program.Play("Space");
        Assert.Equal(20, Physics.gravity.y);
        Program.Play("gSwitch");
        Assert.Equal(-20, Physics.gravity.y);
    }

    [Fact]
    public void SpikeKillsThePlayerWhoBlinksAndIsRemovedAtTick150()
    {
        Program.Load(1);
        PlayerScript player = Script<PlayerScript>("Player");
        Program.Play("D");
        Program.Play("Spike A");
        // The Spike frame ignores A: the position stays 8/60 and the sprite still faces right.
        Assert.Equal(8f / 60, player.transform.position.x, 5);
        Assert.Same(player.sprites[1], player.renderer.material);
        Assert.Equal(Color.red, player.renderer.material.color);
        Program.Play("10");
        Assert.Equal(0, player.renderer.material.color.a);
        Program.Play("40");
        Assert.Equal(Color.red, player.renderer.material.color);
        Program.Play("30");
        Assert.Equal(0, player.renderer.material.color.a);
        Program.Play("40");
        Assert.Equal(1, player.renderer.material.color.a);
        // The Spike frame plus 10 + 40 + 30 + 40 + 29 makes 150 frames, and the player is still
        // there; the 151st removes it.
        Program.Play("29");
        Assert.NotNull(GameObject.Find("Player"));
        Program.Play("");
        Assert.Null(GameObject.Find("Player"));
    }

    [Fact]
    public void BallIsRedKillsAndTurnsRoundOnEachCollision()
    {
        Program.Load(1);
        AIScript ball = Script<AIScript>("Ball");
        Assert.Equal(Color.red, ball.renderer.material.color);
        Program.Play("");
        // Movement runs after Update, so the ball has already risen in the first frame.
        Assert.Equal(2f / 60, ball.rigidbody.velocity.y, 5);
        Assert.True(ball.transform.position.y > 0);
        Program.Play("Ball D");
        Assert.Equal(0, GameObject.Find("Player").transform.position.x);
        Program.Play("");
        // The "" frame ends the contact, so the next "Ball" frame is a fresh collision.
        Assert.Equal(-2f / 60, ball.rigidbody.velocity.y, 5);
        Program.Play("Ball");
        Assert.False(ball.direction);
    }

    [Fact]
    public void TimeSwitchSetsTheBallsSpeedOnce()
    {
        Program.Load(1);
        AIScript ball = Script<AIScript>("Ball");
        Program.Play("tSwitch");
        Assert.Equal(5, ball.speed);
        Assert.Equal(Color.grey, Script<Renderer>("tSwitch").material.color);
        // After a frame without contact, touching the switch again leaves the speed at 2.
        ball.speed = 2;
        Program.Play("");
        Program.Play("tSwitch");
        Assert.Equal(2, ball.speed);
    }

    [Fact]
    public void BackgroundTurnsAboutY()
    {
        Program.Load(1);
        BackgroundScript background = Script<BackgroundScript>("Background");
        Program.Play("2");
        // With rSpeed 0.5 from Build, two frames turn the background 1 degree.
        Assert.Equal(2 * background.rSpeed, background.transform.rotation.y);
    }

    [Fact]
    public void OneMusicPlayerOutlivesTheLoads()
    {
        Program.Load(0);
        GameObject music = GameObject.Find("Music");
        Program.Load(1);
        Program.Load(0);
        // Loads 0, 1, 0 leave the kept music player and a new one; after one frame only the first
        // remains.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Music").Length);
        Program.Play("");
        Assert.Equal(new[] { music }, GameObject.FindGameObjectsWithTag("Music"));
    }

    [Fact]
    public void TimerCountsElapsedTimeShowsSecondsAndOnlyOneOutlivesTheLoads()
    {
        Program.Load(1);
        timeScript timer = Script<timeScript>("Time");
        Program.Play("90");
        Assert.Equal(90, timer.time);
        // 90 frames at 1/60 s are 1.5 s, and the label is expected to read 2s.
        Assert.Contains("2s", GUI.shown);
        Time.deltaTime = 1f / 30;
        Program.Play("45");
        Time.deltaTime = 1f / 60;
        // 45 frames at 1/30 s add 90 more, so the time follows deltaTime rather than the frame
        // count. The value is restored so later tests run at 1/60.
        Assert.Equal(180, timer.time, 3);
        Program.Load(2);
        Program.Load(1);
        // The engine finds objects in no set order: here the timer that was kept is found first.
        GameObject.scene.Reverse();
        Program.Play("");
        // One frame later only the kept timer is left, and it has gone from 180 to 181.
        Assert.Equal(new[] { timer.gameObject }, GameObject.FindGameObjectsWithTag("Time"));
        Assert.Equal(181, timer.time, 3);
    }

    [Fact]
    public void DoorLoadsItsLevelAndOnlyTheLastOneStopsTheTimer()
    {
        Program.Load(0);
        Program.Play("Door");
        Assert.Equal(1, Application.loadedLevel);
        timeScript timer = Script<timeScript>("Time");
        Program.Play("Door");
        Program.Play("Door");
        Program.Play("Door");
        Assert.Equal(4, Application.loadedLevel);
        // The timer taken on level 1 is the one checked on level 5, so it must outlive every load.
        Assert.False(timer.stopTime);
        Program.Play("Door");
        Assert.True(timer.stopTime);
        Assert.Equal(5, Application.loadedLevel);
    }

    void ReachTheLastDoor(float seconds)
    {
        // Alternating lines of name and seconds, best time first.
        File.WriteAllLines(table, new[] { "Ada", "100", "Bob", "200", "Cy", "300" });
        Program.Load(1);
        // Level 1 makes the Time and GUIInGame objects, which level 4 does not build.
        Program.Load(4);
        Script<timeScript>("Time").time = seconds * 60;
        Program.Play("Door");
    }

    [Theory]
    [InlineData(50, 1, 5)]
    [InlineData(150, 2, 5)]
    [InlineData(250, 3, 5)]
    [InlineData(350, 0, 0)]
    public void ScoreCheckSendsABetterTimeToTheNameEntry(float seconds, int type, int level)
    {
        ReachTheLastDoor(seconds);
        Assert.Null(GameObject.Find("Time"));
        Assert.Equal(type, Script<CheckScoreScript>("GUIInGame").type);
        Assert.Equal(level, Application.loadedLevel);
    }

    [Theory]
    [InlineData(50, "Ann,50,Ada,100,Bob,200")]
    [InlineData(150, "Ada,100,Ann,150,Bob,200")]
    [InlineData(250, "Ada,100,Bob,200,Ann,250")]
    public void NameEntryWritesTheTableAndGoesBackToTheTitleRoom(float seconds, string scores)
    {
        ReachTheLastDoor(seconds);
        Assert.Null(GameObject.Find("Time"));
        Program.Play("type=Ann");
        // The typed name goes into the field, and the click saves it at its rank, so the old third
        // entry drops off: with 150, Cy's 300 is lost.
        Program.Play("click");
        Assert.Equal(scores, string.Join(",", File.ReadAllLines(table)));
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void TitleRoomWritesTheDefaultTableOnlyWhenItIsMissing()
    {
        Program.Load(0);
        Program.Play("");
        Assert.Equal("NO SCORE,300,NO SCORE,300,NO SCORE,300", string.Join(",", File.ReadAllLines(table)));
        Assert.Contains("1ST PLACE: NO SCORE:300 Seconds", GUI.shown);
        // An existing table is read as it is and not overwritten.
        File.WriteAllLines(table, new[] { "Ada", "100", "Bob", "200", "Cy", "300" });
        Program.Load(0);
        Program.Play("");
        Assert.Equal(new[] { "HighScores!", "1ST PLACE: Ada:100 Seconds", "2ND PLACE: Bob:200 Seconds", "3RD PLACE: Cy:300 Seconds" }, GUI.shown);
    }

    [Fact]
    public void CounterCountsOnlyWhileWorkingAndGoesBackToZero()
    {
        Program.Load(1);
        counterScript counter = Script<counterScript>("Main Camera");
        counter.currentTick = 5;
        Program.Play("");
        Assert.Equal(0, counter.currentTick);
        counter.working = true;
        Program.Play("150");
        // With working set, 150 frames count to 150, and the next frame brings the count back to
        // 0.
        Assert.Equal(150, counter.currentTick);
        Program.Play("");
        Assert.Equal(0, counter.currentTick);
    }
}
