/*
 * xUnit checks of the snowboarding game, driven with the host's command words (run, hit, tilt,
 * touch, down, up, click) and judged by the rider's transform, the speed and score fields,
 * PlayerPrefs values, on-screen texts and audio sources. Each test opens the game scene and then
 * steps frames through the host. Expected numbers come from the fixed frame time of 0.02 seconds:
 * for example, 50 frames at a speed of about 15 move the rider about 15 units forward. Some tests
 * assert on lookups by name, which find only active objects, so hidden panels count as absent.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using static Play;

public class GameTests
{
    /// <summary>
    /// Both are looked up anew on each use, so they still reach the rider after a scene reload has
    /// replaced it.
    /// </summary>
    static JustMovement Move => Rider.GetComponent<JustMovement>();

    static ScoreConCopy Score => Rider.GetComponent<ScoreConCopy>();

    static StringWriter CaptureLog()
    {
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        return log;
    }

    [Fact]
    public void RunStartHidesTheRestartMenuAndSeedsTheRecord()
    {
        Open(1);
        Assert.Empty(GameObject.FindGameObjectsWithTag("RestartMenu"));
        Assert.False(Shown<AudioSource>("SoundTrack").isPlaying);
        // With nothing stored, the run starts with a record of 175 and no coins.
        Assert.Equal(175, PlayerPrefs.GetInt("HighestScore"));
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));

        PlayerPrefs.SetString("music", "true");
        PlayerPrefs.SetInt("HighestScore", 300);
        // Host.Open rebuilds only the scene and leaves PlayerPrefs alone, so the new run reads the
        // record of 300 and the music flag set just above.
        Host.Open(1);
        Run("run 1");
        Assert.True(Shown<AudioSource>("SoundTrack").isPlaying);
        Assert.Equal(300, PlayerPrefs.GetInt("HighestScore"));
    }

    [Fact]
    public void RiderRidesForwardSpeedsUpAndScores()
    {
        Open(1);
        Rider.transform.position = new Vector3(0, 1, 0);
        Run("run 50");
        Assert.InRange(Rider.transform.position.z, 15, 15.2f);
        Assert.Equal(0, Rider.transform.position.y);
        // The expectation counts 51 frames of 0.02 s with the speed growing by 0.5 / 3 per second:
        // 15 + 51 × 0.02 × 0.5 / 3 ≈ 15.17.
        Assert.Equal(15 + 51 * 0.02f * 0.5f / 3, Move.speed, 4);
        Assert.Equal(Move.speed, float.Parse(Shown<Text>("Speed").text), 2);
        // The score grows by 0.2 each frame, so 51 frames give 10.2; the shown whole number may
        // round down to 9 or 10.
        Assert.Equal(51 * 0.2f, Score.PlayerScore, 2);
        Assert.InRange(int.Parse(Shown<Text>("JustScore").text), 9, 10);
        Assert.Equal("0", Shown<Text>("Coins").text);

        // A speed of 25.5 does not grow over the next five frames.
        Move.speed = 25.5f;
        Run("run 5");
        Assert.Equal(25.5f, Move.speed);
    }

    [Fact]
    public void TiltAndKeysSteerAndLeanTheRider()
    {
        Open(1);
        Run("tilt 0.5", "run 49");
        // Tilt 0.5 over 50 frames at 8 units per second per unit of tilt gives x = 50 × 0.5 × 8 ×
        // 0.02 = 4.
        Assert.Equal(50 * 0.5f * 8 * 0.02f, Rider.transform.position.x, 3);
        Assert.InRange(Rider.transform.rotation.eulerAngles.y, 29, 30);
        Assert.NotNull(GameObject.Find("SnowSpray"));
        Run("tilt 0");
        Assert.Null(GameObject.Find("SnowSpray"));
        Run("run 100");
        Assert.InRange(Rider.transform.rotation.eulerAngles.y, 0, 0.1f);
        Run("down A", "run 49");
        // A lean to the left shows as about 330 degrees because eulerAngles wraps -30 into the 0
        // to 360 range.
        Assert.InRange(Rider.transform.rotation.eulerAngles.y, 330, 331);
        Assert.NotNull(GameObject.Find("SnowSpray"));
        Assert.Equal(4, Rider.transform.position.x, 3);
    }

    [Fact]
    public void SpaceOnARampJumpsWithAPopupAndShiftHops()
    {
        Open(1);
        // A ramp contact followed by Space starts a stunt jump, and its popup is a clone of the
        // ScoreMSG prefab.
        Run("hit Ramp", "down Space");
        Assert.Equal("COOL!!!", Shown<Text>("ScoreMSG(Clone)").text);
        Run("run 20");
        Assert.InRange(Rider.transform.position.y, 0.5f, 1);
        Run("run 130");
        Assert.Null(GameObject.Find("ScoreMSG(Clone)"));
        Assert.Equal(0, Rider.transform.position.y);
        Run("down LeftShift", "run 2");
        // A LeftShift hop lifts the rider only a few hundredths in two frames and shows no popup.
        Assert.InRange(Rider.transform.position.y, 0.01f, 0.05f);
        Assert.Null(GameObject.Find("ScoreMSG(Clone)"));
    }

    [Fact]
    public void StuntJumpNeedsTheRampAndAnyOtherContactEndsIt()
    {
        Open(1);
        // Space without a ramp contact leaves the rider on the ground, and a Ground contact after
        // the ramp cancels the stunt.
        Run("down Space", "run 5");
        Assert.Equal(0, Rider.transform.position.y);
        Run("up Space", "hit Ramp", "hit Ground", "down Space", "run 5");
        Assert.Equal(0, Rider.transform.position.y);
        Assert.Null(GameObject.Find("ScoreMSG(Clone)"));

        // After a SuperJump contact, a touch that moves 500 pixels up counts as the stunt input.
        Run("hit SuperJump", "touch Began 100 100", "touch Ended 100 600");
        Assert.Equal("COOL!!!", Shown<Text>("ScoreMSG(Clone)").text);
        // A swipe of only a few pixels gives the same small rise as the LeftShift hop.
        Run("run 200", "hit Ground", "touch Began 100 100", "touch Ended 104 103", "run 2");
        Assert.InRange(Rider.transform.position.y, 0.01f, 0.05f);
    }

    [Theory]
    [InlineData(25, "*AMAZING*")]
    [InlineData(21, "!!!UNSTOPPABLE!!!")]
    public void StuntPopupTextGoesBySpeed(float speed, string text)
    {
        Open(1);
        Move.speed = speed;
        Run("hit Ramp", "down Space");
        Assert.Equal(text, Shown<Text>("ScoreMSG(Clone)").text);
    }

    [Fact]
    public void CoinAddsScoreAndAStoredCoinAndLeavesTheTrack()
    {
        Open(1);
        float before = Score.PlayerScore;
        Run("hit Coin");
        // The coin adds 50, and the frame's own score adds 0.2, for 50.2 in all.
        Assert.Equal(50.2f, Score.PlayerScore - before, 3);
        Assert.Equal(1, PlayerPrefs.GetInt("Coins"));
        Assert.True(Shown<AudioSource>("TileManager").isPlaying);
        Assert.Null(GameObject.Find("Coin"));
    }

    [Fact]
    public void CrashEndsTheRunWithScoreRecordAndOneContinueOffer()
    {
        Open(1);
        Run("run 50");
        string score = Shown<Text>("JustScore").text;
        StringWriter log = CaptureLog();
        Run("hit Tree");
        Assert.True(Move.IsDead);
        Assert.Equal(0, Move.speed);
        Assert.True(Rider.GetComponent<AudioSource>().isPlaying);
        Assert.False(GameObject.Find("Tree").GetComponent<CapsuleCollider>().enabled);
        Assert.Contains("game-over", log.ToString());
        Assert.Equal("Your Score " + score, Shown<Text>("FailedUs").text);
        // The two spaces are part of the expected text; 175 is the record that the run seeds.
        Assert.Equal("HIGH SCORE  175", Shown<Text>("High Score").text);
        Assert.NotNull(GameObject.Find("AdContinue"));
        // With no stored coins, only the ad continue is offered.
        Assert.Null(GameObject.Find("CoinContinue"));
    }

    [Fact]
    public void HigherScoreReplacesTheRecord()
    {
        Open(1);
        Score.PlayerScore = 300;
        Run("run 1", "hit Stone");
        Assert.Equal("HIGH SCORE  300", Shown<Text>("High Score").text);
        Assert.Equal(300, PlayerPrefs.GetInt("HighestScore"));
    }

    [Theory]
    [InlineData(" Stone", "Mesh")]
    [InlineData("Tree", "Box")]
    public void CrashTurnsTheObstaclesColliderOff(string tag, string collider)
    {
        Open(1);
        GameObject obstacle = new GameObject("Obstacle") { tag = tag };
        Collider c = collider == "Box" ? obstacle.AddComponent<BoxCollider>() : obstacle.AddComponent<MeshCollider>();
        // The hit is sent directly, so this checks that a crash turns off whichever collider type
        // the obstacle has.
        Rider.SendMessage("OnControllerColliderHit", new ControllerColliderHit { gameObject = obstacle });
        Assert.True(Move.IsDead);
        Assert.False(c.enabled);
    }

    [Fact]
    public void PauseStopsRiderAndScoreAndResumeRestoresThem()
    {
        Open(1);
        PlayerPrefs.SetString("sound", "false");
        Run("run 50");
        float speed = Move.speed, score = Score.PlayerScore;
        Vector3 at = Rider.transform.position;
        Run("click ScoreConCopy.PauseButton", "run 20");
        Assert.NotNull(GameObject.Find("PausePopup"));
        Assert.Equal(0, Move.speed);
        Assert.Equal(score, Score.PlayerScore);
        // With the sound flag false, the camera's click sound is never played.
        Assert.Equal(0, Shown<AudioSource>("Main Camera").plays);
        Run("click ScoreConCopy.ResumeGame");
        Assert.Null(GameObject.Find("PausePopup"));
        // Resuming puts the rider about 5 units back along z and lifts it 0.5 to 1.2 units.
        Assert.InRange(Rider.transform.position.z, at.z - 5.1f, at.z - 4.9f);
        Assert.InRange(Rider.transform.position.y, 0.5f, 1.2f);
        Run("run 55");
        Assert.Equal(speed, Move.speed, 1);
        Assert.True(Score.PlayerScore > score);
    }

    [Fact]
    public void ContinueWithCoinsRevivesTheRiderForADoublingPrice()
    {
        Open(1);
        PlayerPrefs.SetInt("Coins", 70);
        // The continue price doubles with each use, 10, 20, then 40, so 70 stored coins fall to
        // 60, 40 and 0.
        foreach (int left in new[] { 60, 40, 0 })
        {
            Run("hit Tree");
            Assert.NotNull(GameObject.Find("CoinContinue"));
            Assert.Null(GameObject.Find("AdContinue"));
            Run("click ScoreConCopy.ContinueGame");
            Assert.False(Move.IsDead);
            Assert.Empty(GameObject.FindGameObjectsWithTag("RestartMenu"));
            Assert.Equal(left, PlayerPrefs.GetInt("Coins"));
            Run("run 55");
            Assert.Equal(15, Move.speed, 1);
        }
    }

    [Fact]
    public void ContinueWithAnAdShowsTheVideoAndRevivesTheRider()
    {
        Open(1);
        Run("hit Tree");
        StringWriter log = CaptureLog();
        Run("click ScoreConCopy.ContinueWithAds");
        Assert.Contains("rewarded video", log.ToString());
        Assert.False(Move.IsDead);
        Assert.Empty(GameObject.FindGameObjectsWithTag("RestartMenu"));
        Run("run 55");
        Assert.Equal(15, Move.speed, 1);
    }

    [Fact]
    public void StreakBonusIsTheSquareOfItsLengthAndEndsAfterASecond()
    {
        Open(1);
        foreach (int n in new[] { 1, 2, 3, 1 })
        {
            float before = Score.PlayerScore;
            Run("click ScoreConCopy.StreakCount");
            // The bonus is the square of the streak length, plus the frame's 0.2; after 55 frames,
            // or 1.1 s, the streak restarts at 1.
            Assert.Equal(n * n + 0.2f, Score.PlayerScore - before, 3);
            // [^1] takes the newest Text because FindObjectsOfType follows the scene list, where
            // new objects are appended last.
            Assert.Equal("+" + n * n, ((Text)Object.FindObjectsOfType(typeof(Text))[^1]).text);
            if (n == 3)
            {
                Run("run 55");
            }
        }
    }

    [Theory]
    [InlineData("JustMovement.RestartGame", 1)]
    [InlineData("ScoreConCopy.RestartGame", 1)]
    [InlineData("ScoreConCopy.LoadMenu", 0)]
    public void RestartAndMenuButtonsClickAndLoadTheirScene(string button, int scene)
    {
        Open(1);
        PlayerPrefs.SetString("sound", "true");
        Run("run 50");
        AudioSource click = Shown<AudioSource>("Main Camera");
        Run("click " + button);
        // One click sound plays, which needs the sound flag true as CameraController requires.
        Assert.Equal(1, click.plays);
        Assert.Equal(scene, Application.loadedLevel);
        // A different AudioSource instance after the click shows that the scene was rebuilt, not
        // merely kept.
        Assert.NotSame(click, Shown<AudioSource>("Main Camera"));
    }
}
