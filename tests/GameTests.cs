// Plays the example's scenes through the stand-in, pressing keys and buttons as a player would.
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests
{
    /// <summary>
    /// PlayerPrefs outlives each test, so music is set off here and the first test checks that it
    /// is back on; Start removes what the last test left and loads the menu.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.SetInt("isMusicOn", 0);
        Host.Start();
    }

    static T Find<T>() => Object.FindObjectsOfType<T>()[0];

    static Player Player => Find<Player>();

    static string Play() => Host.Do("click ChangeToMainGame");

    /// <summary>
    /// 0.3 seconds is 18 frames, enough, as the lane tests expect, for a lane change to finish.
    /// </summary>
    static string Press(string key)
    {
        Host.Do("key " + key);
        return Host.Do("wait 0.3");
    }

    // Copies a template as the spawners do, at a place that Random would not promise.
    static T Copy<T>(T template, float x, float y, float ahead) where T : Component
    {
        // Instantiate sets the rotation to identity and keeps the template's inactive state, so
        // the copy is activated and turned like its template.
        T copy = Object.Instantiate(template, new Vector3(x, y, Player.transform.position.z + ahead), Quaternion.identity);
        copy.gameObject.SetActive(true);
        copy.transform.rotation = template.transform.rotation;
        return copy;
    }

    /// <summary>
    /// Middle lane at height 3: the coin's box spans y 1 to 5 and the player's tops out at 2.5, so
    /// a coin straight ahead is picked up.
    /// </summary>
    static Coin CoinAhead(float ahead) => Copy(Find<CoinSpawner>().coin, 0, 3, ahead);

    [Fact]
    public void MenuStartsWithMusicOnAndPlayOpensTheGame()
    {
        // The constructor set 0, so starting the menu set it back to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("isMusicOn"));
        Assert.StartsWith("MainGameScene", Play());
    }

    [Fact]
    public void SettingsPopupOpensAndCloses()
    {
        Assert.Contains("settings shown", Host.Do("click openSetting"));
        Assert.Contains("settings hidden", Host.Do("click closeSetting"));
    }

    [Fact]
    public void MenuMusicToggleIsSavedForTheGame()
    {
        Assert.EndsWith("music off, icon off", Host.Do("click ToggleMusic"));
        Assert.EndsWith("music on, icon on", Host.Do("click ToggleMusic"));
        Assert.Equal(1, PlayerPrefs.GetInt("isMusicOn"));
        Host.Do("click ToggleMusic");
        Assert.Equal(0, PlayerPrefs.GetInt("isMusicOn"));
        Assert.EndsWith("music off, icon off", Play());
    }

    [Fact]
    public void GameMenuPausesTogglesMusicAndGoesHome()
    {
        Play();
        Assert.Contains("popups pause", Host.Do("click openPause"));
        float z = Player.transform.position.z;
        Host.Do("wait 1");
        Assert.Equal(z, Player.transform.position.z);
        Assert.Contains("popups none", Host.Do("click closePause"));
        Host.Do("wait 1");
        // A second with the pause popup open leaves z unchanged; once closed, one second covers 4
        // to 6, about 5 a second.
        Assert.InRange(Player.transform.position.z, z + 4, z + 6);
        Assert.EndsWith("music off, icon off", Host.Do("click ToggleMusic"));
        Assert.EndsWith("music on, icon on", Host.Do("click ToggleMusic"));
        Assert.StartsWith("StartMenuScene", Host.Do("click ChangeToStart"));
    }

    [Fact]
    public void PlayerRunsOnAndTheWorldMovesAlong()
    {
        Play();
        Player player = Player;
        Host.Do("wait 4.1");
        Assert.InRange(player.transform.position.z, 20, 21);
        Assert.True(player.GetComponent<Animator>().GetBool("isRunning"));
        // The camera keeps the offset it was built with, (0, 1.5, -3) from the player at the
        // origin.
        Assert.Equal(player.transform.position + new Vector3(0, 1.5f, -3), Find<CameraController>().transform.position);
        Assert.Equal(player.transform.position, Find<MoveWithPlayer>().transform.position);
        GameObject[] moved = { player.rail1, player.rail2, player.rail3, player.despawnWall, player.spawnPoint1, player.spawnPoint2, player.spawnPoint3, player.coinSpawner };
        // Each follower has moved 20 from where the scene put it: rails 0 to 20, wall -30 to -10,
        // spawners 100 to 120.
        Assert.Equal(new[] { 20f, 20, 20, -10, 120, 120, 120, 120 }, moved.Select(obj => obj.transform.position.z));

        // Time stands still while the world catches up with a player set far ahead, so that nothing spawns on it.
        Time.timeScale = 0;
        player.transform.position = new Vector3(0, 0, 500);
        Host.Do("wait 0.5");
        // With deltaTime 0 the player stays put; at 500 plane 1 leaps 1000, from 250 to 1250, and
        // at 1000 plane 2 goes from 750 to 1750.
        Assert.Equal(1250, player.objPlane1.transform.position.z);
        player.transform.position = new Vector3(0, 0, 1000);
        Host.Do("wait 0.5");
        Assert.Equal(1750, player.objPlane2.transform.position.z);
        Time.timeScale = 1;
        Host.Do("wait 0.5");
        // Half a second of running time keeps y at 0, so the player stands on the moved plane
        // instead of falling.
        Assert.Equal(0, player.transform.position.y, 2);
    }

    [Fact]
    public void AAndDChangeLaneButNotPastTheOuterLanes()
    {
        Play();
        Press("A");
        // A from the middle lane goes to x -2, lane -1; a second A at the outer lane changes
        // nothing.
        Assert.Equal((-2f, -1), (Player.transform.position.x, Player.player_pos));
        Press("A");
        Assert.Equal((-2f, -1), (Player.transform.position.x, Player.player_pos));
        Press("D");
        Press("D");
        Press("D");
        Assert.Equal((2f, 1), (Player.transform.position.x, Player.player_pos));
    }

    [Fact]
    public void SpaceJumpsAndLandsButDoesNothingInTheAir()
    {
        Play();
        Host.Do("key Space");
        Host.Do("wait 0.15");
        // Ten frames after the press, one for the key and nine for wait 0.15, the player is near
        // the top of a jump about 3 high.
        Assert.InRange(Player.transform.position.y, 2.5, 3.3);
        Host.Do("key Space");
        // This Space comes in the air and must not jump again; a second later the player is back
        // at y 0.
        Host.Do("wait 1");
        Assert.Equal(0, Player.transform.position.y, 2);
    }

    [Fact]
    public void TrainsComeFromTheSpawnPointsAndGoAtTheWall()
    {
        Play();
        Train[] trains = Object.FindObjectsOfType<Train>();
        // One train per spawn point, at x -2, 0 and 2, each at z 100.
        Assert.Equal(new[] { -2f, 0, 2 }, trains.Select(train => train.transform.position.x));
        Assert.All(trains, train => Assert.Equal(100, train.transform.position.z, 0));
        Host.Do("wait 1");
        Assert.All(trains, train => Assert.InRange(train.transform.position.z, 94, 96));
        // A train 17 behind in the left lane must outlast 0.3 seconds and be destroyed within 0.6
        // more; a destroyed object equals null.
        Train passing = Copy(Find<SpawnTrain>().train, -2, -1.5f, -17);
        Host.Do("wait 0.3");
        Assert.False(passing == null);
        Host.Do("wait 0.6");
        Assert.True(passing == null);
    }

    [Fact]
    public void CoinsComeInRowsOfThreeAndEachPickupScores()
    {
        Play();
        Host.Do("wait 0.5");
        Vector3[] row = Object.FindObjectsOfType<Coin>().Select(coin => coin.transform.position).ToArray();
        Assert.Equal(3, row.Length);
        Assert.Single(row.Select(place => (place.x, place.y)).Distinct());
        Assert.Contains(row[0].x, new[] { -2f, 0, 2 });
        Assert.Contains(row[0].y, new[] { 3f, 6 });
        // Three coins share one lane and height, ordered by z and all short of 100.
        Assert.True(row[0].z < row[1].z && row[1].z < row[2].z && row[2].z < 100);
        Coin coin = CoinAhead(3);
        Assert.Contains("Score: 1", Host.Do("wait 0.5"));
        Assert.True(coin == null);
    }

    [Fact]
    public void TheThirtiethCoinWins()
    {
        Play();
        for (int i = 0; i < 30; i++)
            CoinAhead(2 + i);
        string screen = Host.Do("wait 3.5");
        Assert.Contains("Score: 30", screen);
        Assert.Contains("popups win", screen);
        Assert.False(Find<ScoreManager>().winConditionLabel.activeSelf);
    }

    [Fact]
    public void ATrainsFrontEndsTheGame()
    {
        Play();
        // Standing in the middle lane, the player meets an oncoming train within 10 seconds;
        // pausing and closing afterwards leaves time stopped.
        Assert.Contains("popups lose", Host.Do("wait 10"));
        Host.Do("click openPause");
        Host.Do("click closePause");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ATrainsSideBumpsBackCostsALifeAndBringsTheGuard()
    {
        Play();
        // 4.9 + 1 + 1.2 = 7.1 seconds, when the guard test sees the second life return, so there
        // are 2 lives to lose.
        Host.Do("wait 7.1");
        Copy(Find<SpawnTrain>().train, -2, -1.5f, 3);
        Press("A");
        Guard guard = GameManager.Instance.guard;
        // Moving into the side of the train 3 ahead pushes the player back to the middle lane and
        // leaves one life.
        Assert.Equal((0f, 0, 1), (Player.transform.position.x, Player.player_pos, GameManager.Instance.lives));
        Assert.True(guard.gameObject.activeSelf);
        Assert.Equal(0, guard.transform.position.x, 1);
        Assert.InRange(Player.transform.position.z - guard.transform.position.z, 3.5, 5);
        Assert.Contains("popups lose", Press("A"));
    }

    [Fact]
    public void TheGuardChasesAtTheStartThenHidesAndTheLifeComesBack()
    {
        Play();
        Guard guard = GameManager.Instance.guard;
        Host.Do("wait 4.9");
        // Early on the guard runs 1.5 to 2.5 behind with one life; it then falls back, hides, and
        // the second life returns.
        Assert.InRange(Player.transform.position.z - guard.transform.position.z, 1.5, 2.5);
        Assert.Equal(1, GameManager.Instance.lives);
        Host.Do("wait 1");
        Assert.True(guard.gameObject.activeSelf);
        Assert.True(Player.transform.position.z - guard.transform.position.z > 2.5);
        Host.Do("wait 1.2");
        Assert.False(guard.gameObject.activeSelf);
        Assert.Equal(2, GameManager.Instance.lives);
    }

    [Fact]
    public void PlayingAgainAfterHomeStartsAFreshGame()
    {
        Play();
        GameManager first = GameManager.Instance;
        CoinAhead(3);
        Assert.Contains("Score: 1", Host.Do("wait 0.5"));
        Host.Do("click ChangeToStart");
        Assert.Contains("Score: 0", Play());
        // Going home and playing again builds a new manager with the score back at 0.
        Assert.NotSame(first, GameManager.Instance);
    }
}
