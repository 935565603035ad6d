// The host's part of Unity here: loads the start menu, runs the frames, takes typed commands and prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        // Reads until input ends, when ReadLine gives null; each command prints the new screen or
        // a usage hint.
        for (string line; (line = Console.ReadLine()) != null;)
            Console.WriteLine(Do(line));
    }

    public static void Start()
    {
        // Builders must be registered first, because LoadScene looks its scene up by name.
        Scenes.Register();
        SceneManager.LoadScene("StartMenuScene");
        // One frame runs Awake and Start on the new scripts before the first Screen reads them.
        Engine.Frame();
    }

    // click NAME presses a button of the scene, key A|D|Space holds it down for a frame, wait SECONDS runs 60 frames a second.
    public static string Do(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Only active objects are searched, so this finds the button script of whichever scene is
        // loaded.
        MonoBehaviour buttons = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name.StartsWith("ButtonScript"));
        if (words.Length != 2)
            return Unread(command);
        // DeclaredOnly limits clicks to public methods written on that script class, not inherited
        // ones; an unknown name gives the usage hint.
        if (words[0] == "click" && buttons.GetType().GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) is MethodInfo click)
            click.Invoke(buttons, null);
        else if (words[0] == "key" && words[1] is "A" or "D" or "Space")
            Input.Press(Enum.Parse<KeyCode>(words[1]));
        else if (words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            for (int frame = 1; frame < Math.Round(seconds * 60); frame++)
                Engine.Frame();
        else
            return Unread(command);
        // Every accepted command ends with this frame, in which Update sees a pressed key; so wait
        // 0.3 runs 17 frames in the loop plus this one, 18 in all, and wait 0 still runs one.
        Engine.Frame();
        return Screen();
    }

    /// <summary>
    /// A rejected command runs no frame, so the game does not advance.
    /// </summary>
    static string Unread(string command) => $"can't read \"{command}\": use click NAME, key A|D|Space or wait SECONDS";

    public static string Screen()
    {
        ButtonScriptStartScene menu = Object.FindObjectsOfType<ButtonScriptStartScene>().FirstOrDefault();
        if (menu != null)
            return $"StartMenuScene | settings {Shows(menu.settingPopup)} | music {Music(menu.backgroundMusic, menu.onOffMusicIMG)}";
        GameManager game = GameManager.Instance;
        Player player = Object.FindObjectsOfType<Player>()[0];
        ButtonScriptMainGame buttons = Object.FindObjectsOfType<ButtonScriptMainGame>()[0];
        Vector3 at = player.transform.position;
        // Active popups in the order pause, lose, win, or none when none is shown.
        string popups = string.Join(", ", new[] { ("pause", buttons.PausePopup), ("lose", game.losePopUp), ("win", Object.FindObjectsOfType<ScoreManager>()[0].youwinTable) }
            .Where(popup => popup.Item2.activeSelf).Select(popup => popup.Item1).DefaultIfEmpty("none"));
        return $"MainGameScene | {game.scoreText.text} | lives {game.lives} | player {at} lane {player.player_pos}"
            + $" | camera {Object.FindObjectsOfType<CameraController>()[0].transform.position}"
            + $" | guard {(game.guard.gameObject.activeSelf ? "at " + game.guard.transform.position : "hidden")}"
            + $" | {Nearest<Train>("trains", at)} | {Nearest<Coin>("coins", at)} | popups {popups} | music {Music(buttons.backgroundMusic, buttons.onOffMusicIMG)}";
    }

    static string Shows(GameObject popup) => popup.activeSelf ? "shown" : "hidden";

    static string Music(AudioSource music, Image icon) => $"{(music.isPlaying ? "on" : "off")}, icon {icon.sprite.name}";

    static string Nearest<T>(string what, Vector3 from) where T : Component
    {
        // Only active copies count, ordered by distance along z alone, so something just behind
        // may come first.
        Vector3[] places = Object.FindObjectsOfType<T>().Select(thing => thing.transform.position).OrderBy(place => Math.Abs(place.z - from.z)).ToArray();
        // The last figure is signed: a coin at z 95 seen from z 20 reads 75.0 ahead, and one
        // behind reads negative.
        return places.Length == 0 ? "no " + what : $"{what} {places.Length}, nearest in lane {places[0].x:0} at height {places[0].y:0.0}, {places[0].z - from.z:0.0} ahead";
    }
}
