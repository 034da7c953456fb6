/*
 * Sets up a scene holding every game behaviour, runs the engine in frames of 1/60 s and drives the
 * game from text commands on standard input, one per line. LoadScene fills each behaviour's object
 * fields through Add, then places the towers, the player and the themes. Main plays one frame so
 * that every Awake and Start runs before the first status line is printed. Each accepted command
 * either clicks a UI method or holds the mouse for that many seconds of frames, and Print then
 * writes the level, the counters, the open panels and the player's pose.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays Unity's part: builds the scene, runs the frames and passes on the player's taps.
/// </summary>
public static class Program
{
    public static void LoadScene() {
        // Drops any behaviours and coroutines left from an earlier scene, so each load, such as
        // one per test, starts with none running.
        Engine.Clear();
        Add<GameController>();
        UIController ui = Add<UIController>();
        PlatformController platforms = Add<PlatformController>();
        PlayerController player = Add<PlayerController>();
        ThemeController themes = Add<ThemeController>();
        // The prize panel is given the UI's end panel object rather than an object of its own.
        Add<PrizePanel>().panel = ui.endPanel;
        Add<AdvManager>();

        ui.secondChancePanel.SetActive(false);
        ui.endPanel.SetActive(false);
        // Station 1 is 10 ahead of the start, station 2 is 10 across and 10 further on, and
        // station 3 is back on the line at 30.
        platforms.point1.position = new Vector3(0, 0, 10);
        platforms.point2.position = new Vector3(10, 0, 20);
        platforms.point3.position = new Vector3(0, 0, 30);
        player.transform.position = new Vector3(0, 5.06f, 0);
        player.transform.eulerAngles = new Vector3(-90, 0, 0);
        player.startPoint = player.transform;
        // The ball object stays inactive, so the engine never calls its BallScript's Update.
        player.ball.AddComponent<BallScript>();
        player.ball.SetActive(false);
        // The tests expect level n to use themes[n % 2] and bgs[n % 3].
        themes.themes = new() { new Theme { towerColor1 = new Color(1, 0, 0) }, new Theme { towerColor1 = new Color(0, 0, 1) } };
        themes.bgs = new() { new Sprite(), new Sprite(), new Sprite() };
    }

    // A behaviour on its own object, with a new object in each field that a scene would set.
    static T Add<T>() where T : MonoBehaviour {
        T behaviour = new GameObject().AddComponent<T>();
        // DeclaredOnly leaves fields inherited from a base class unset.
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
            Type type = f.FieldType;
            // A GameObject field gets a bare object, a Component field gets a new object carrying
            // that component, and any other Object type, such as Sprite, comes from its
            // parameterless constructor.
            if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && type.IsSubclassOf(typeof(UnityEngine.Object))) {
                f.SetValue(behaviour, type == typeof(GameObject) ? new GameObject()
                    : type.IsSubclassOf(typeof(Component)) ? new GameObject().AddComponent(type) : Activator.CreateInstance(type));
            }
        }
        return behaviour;
    }

    public static void Play(float seconds) {
        // Rounds to whole frames: 0.5 s plays 30 frames, 1/60 s plays 1, and 0 plays none.
        for (int i = 0; i < Math.Round(seconds * 60); i++) {
            Engine.Frame(1 / 60f);
        }
    }

    public static void Main() {
        LoadScene();
        // Runs the pending Awake and Start calls, so every instance is set and the level text is
        // filled before Print reads it.
        Play(1 / 60f);
        Print("start");
        for (string line; (line = Console.ReadLine()) != null;) {
            // Appending " 0" gives a bare command a second word, so "wait" splits into wait and 0.
            // A number that does not parse leaves seconds at 0.
            string[] words = (line.Trim() + " 0").Split(' ');
            float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds);
            UIController ui = UIController.instance;
            switch (words[0]) {
                // A button command is accepted only while its panel is showing; hold and wait are
                // always accepted.
                case "play" when ui.menuPanel.activeSelf: ui.StartGame(); break;
                case "hold": Input.mouseHeld = true; Play(seconds); Input.mouseHeld = false; break;
                case "wait": Play(seconds); break;
                case "continue" when ui.secondChancePanel.activeSelf: ui.secondChanceUsed(); break;
                case "skip" when ui.secondChancePanel.activeSelf: ui.skipClicked(); break;
                case "menu" when ui.endPanel.activeSelf: ui.GoToMainMenu(); break;
                // continue skips the status line after a rejected command.
                default: Console.WriteLine(line + ": unknown, or its button is not on screen"); continue;
            }
            Print(line);
        }
    }

    static void Print(string action) {
        UIController ui = UIController.instance;
        Transform p = PlayerController.instance.transform;
        // Each open panel adds a space and its name, so only the menu gives "open: menu", and no
        // open panel gives "open:".
        string open = (ui.menuPanel.activeSelf ? " menu" : "") + (ui.secondChancePanel.activeSelf ? " second-chance" : "") + (ui.endPanel.activeSelf ? " end" : "");
        Console.WriteLine(FormattableString.Invariant(
            $"{action} | {ui.levelText.text} | score {ui.scoreText.text} | diamonds {ui.goldText.text} | towers {ui.p1TowerCount.text}/{ui.p2TowerCount.text}/{ui.p3TowerCount.text} | open:{open} | prize \"{PrizePanel.instance.titleText.text}\" | player ({p.position.x:0.##}, {p.position.y:0.##}, {p.position.z:0.##}) heading {p.eulerAngles.y:0.#}"));
    }
}
