// The host's part: the two scenes built in code, as the Unity scenes hold them, each under the name the buttons load.
// The ground's top is at y -2.5, so the player (5 high) stands at y 0 and its jump rises about 3;
// a train is 2 high (roof at y -0.5) and 10 long, and a coin's box is 4 high.
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // These names must match those given to LoadScene by the host and the buttons.
        SceneManager.scenes["StartMenuScene"] = BuildStartMenu;
        SceneManager.scenes["MainGameScene"] = BuildMainGame;
    }

    static void BuildStartMenu()
    {
        ButtonScriptStartScene buttons = new GameObject("Canvas").AddComponent<ButtonScriptStartScene>();
        buttons.settingPopup = Hidden("settingPopup");
        (buttons.backgroundMusic, buttons.onOffMusicIMG, buttons.onIMG, buttons.offIMG) = Music();
    }

    static void BuildMainGame()
    {
        // The box is 5 high and centred at y 0, so its bottom meets the ground's top at -2.5.
        GameObject playerObject = WithBox(Make("Player", 0, 0, 0, "Player"), 1, 5, 1);
        playerObject.AddComponent<Rigidbody>();
        playerObject.AddComponent<Animator>();
        Player player = playerObject.AddComponent<Player>();
        player.rail1 = Make("rail1", -2, -2.5f, 0);
        player.rail2 = Make("rail2", 0, -2.5f, 0);
        player.rail3 = Make("rail3", 2, -2.5f, 0);
        // Two planes 1000 long, 500 apart: each leapfrog of 1000 at every 500 lands ahead of the other.
        player.objPlane1 = WithBox(Make("objPlane1", 0, -3, 250, "Ground"), 10, 1, 1000);
        player.objPlane2 = WithBox(Make("objPlane2", 0, -3, 750, "Ground"), 10, 1, 1000);
        // 20 deep, so that its 20-unit moves skip nothing, and 20 behind, past the tail of a train under the player.
        player.despawnWall = WithBox(Make("despawnWall", 0, 0, -30, "DespawnWall"), 10, 20, 20, true);
        Train train = TrainTemplate();
        player.spawnPoint1 = SpawnPoint("spawnPoint1", -2, player, train);
        player.spawnPoint2 = SpawnPoint("spawnPoint2", 0, player, train);
        player.spawnPoint3 = SpawnPoint("spawnPoint3", 2, player, train);
        player.coinSpawner = Make("coinSpawner", 0, 0, 100);
        player.coinSpawner.AddComponent<CoinSpawner>().coin = CoinTemplate();
        Guard guard = player.guard = Make("guard", 0, 0, -5).AddComponent<Guard>();
        guard.player = player;

        GameObject manager = new GameObject("GameManager");
        GameManager gameManager = manager.AddComponent<GameManager>();
        ScoreManager scoreManager = manager.AddComponent<ScoreManager>();
        gameManager.scoreText = scoreManager.scoreText = new GameObject("scoreText").AddComponent<TextMeshProUGUI>();
        gameManager.losePopUp = Hidden("losePopUp");
        gameManager.guard = guard;
        gameManager.scoreManager = scoreManager;
        scoreManager.winConditionLabel = new GameObject("winConditionLabel");
        scoreManager.youwinTable = Hidden("youwinTable");

        Make("Main Camera", 0, 1.5f, -3).AddComponent<CameraController>().target = playerObject.transform;
        new GameObject("playerFollower").AddComponent<MoveWithPlayer>().target = playerObject.transform;
        ButtonScriptMainGame buttons = new GameObject("Canvas").AddComponent<ButtonScriptMainGame>();
        buttons.PausePopup = Hidden("PausePopup");
        (buttons.backgroundMusic, buttons.onOffMusicIMG, buttons.onIMG, buttons.offIMG) = Music();
    }

    static GameObject SpawnPoint(string name, float lane, Player player, Train train)
    {
        // y -1.5 is the centre of a 2-high train standing on the ground; the point is 100 ahead of
        // the player's start.
        GameObject point = Make(name, lane, -1.5f, 100);
        SpawnTrain spawner = point.AddComponent<SpawnTrain>();
        spawner.player = player;
        spawner.train = train;
        return point;
    }

    // Parked inactive; turned so that its up points at the player. Its triggers stay below the roof and inside its lane.
    static Train TrainTemplate()
    {
        // Its box stays 10 long in z after the turn, since boxes here are never turned.
        GameObject train = WithBox(Make("train", 0, -1.5f, -200, "Train"), 1.8f, 2, 10);
        // Euler(-90, 0, 0) sends up (0, 1, 0) to (0, 0, -1) and forward (0, 0, 1) to (0, 1, 0).
        train.transform.rotation = Quaternion.Euler(-90, 0, 0);
        // The head spans z -205.4 to -205.0, just before the front end at -205, and tops out at y
        // -0.7.
        WithBox(Make("head", 0, -1.6f, -205.2f, "SubwayHead"), 1.8f, 1.8f, 0.4f, true).transform.SetParent(train.transform);
        // Sides stand 1 from the lane's centre, halfway to the next lane 2 away.
        WithBox(Make("sideLeft", -1, -1.6f, -200, "SubwaySideLeft"), 0.2f, 1.8f, 10, true).transform.SetParent(train.transform);
        WithBox(Make("sideRight", 1, -1.6f, -200, "SubwaySideRight"), 0.2f, 1.8f, 10, true).transform.SetParent(train.transform);
        // Inactive, so its scripts get no Awake, Start or Update and its boxes take no part in
        // physics.
        train.SetActive(false);
        return train.AddComponent<Train>();
    }

    // Parked inactive; the face spins on its child while the coin itself travels straight.
    static Coin CoinTemplate()
    {
        // The coin's 4-high box at y 3 reaches down to y 1, below the standing player's top at
        // 2.5.
        GameObject coin = WithBox(Make("coin", 0, 3, -200), 1, 4, 1, true);
        Make("face", 0, 3, -200).AddComponent<RotateCoin>().transform.SetParent(coin.transform);
        coin.SetActive(false);
        return coin.AddComponent<Coin>();
    }

    static (AudioSource, Image, Sprite, Sprite) Music()
    {
        AudioSource music = new GameObject("backgroundMusic").AddComponent<AudioSource>();
        music.Play();
        // Screen prints these names, and the tests compare with them.
        Sprite on = new Sprite { name = "on" };
        Image icon = new GameObject("musicButton").AddComponent<Image>();
        icon.sprite = on;
        return (music, icon, on, new Sprite { name = "off" });
    }

    static GameObject Make(string name, float x, float y, float z, string tag = "Untagged") =>
        new GameObject(name) { tag = tag, transform = { position = new Vector3(x, y, z) } };

    static GameObject WithBox(GameObject obj, float width, float height, float depth, bool trigger = false)
    {
        Collider box = obj.AddComponent<Collider>();
        box.size = new Vector3(width, height, depth);
        box.isTrigger = trigger;
        return obj;
    }

    static GameObject Hidden(string name)
    {
        GameObject obj = new GameObject(name);
        obj.SetActive(false);
        return obj;
    }
}
