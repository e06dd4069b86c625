// Plays Unity's part for the game: builds the menu scene and the race scene (build index 2) that the
// scripts expect, runs frames through the engine stand-in, and takes a player's typed actions, one a
// line, from standard input: click NAME, press NAME, release NAME, key Escape, wait S, finish.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each frame advances the engine by this many seconds, times Time.timeScale. A wait of S
    /// seconds therefore becomes S / 0.125 frames, rounded.
    /// </summary>
    public const float FrameLength = 0.125f;
    /// <summary>
    /// Load builds the race only for this index; any other index, 0 included, builds the menu.
    /// </summary>
    public const int RaceLevel = 2;

    public static void Main()
    {
        Start();
        Console.WriteLine(Shows());
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Act(line);
            if (!Host.quit) Console.WriteLine(Shows());
        }
    }

    /// <summary>Loads the menu scene and runs its first frame, as the program's start does.</summary>
    public static void Start()
    {
        // Cleared because a previous run, such as a Yes click in a test, may have set it. Act
        // stops running frames while it is true.
        Host.quit = false;
        Load(0);
        Frame();
    }

    public static void Load(int level)
    {
        // Unloading first disables the old roots so their scripts get OnDisable. It also clears
        // pending routines and any level request before the new scene's objects join Host.Objects.
        Host.Unload(level);
        if (level == RaceLevel) BuildRace(); else BuildMenu();
    }

    /// <summary>One frame; a level that a script asked for loads after it.</summary>
    public static void Frame()
    {
        Host.Frame(FrameLength);
        // Unload clears levelToLoad, so a request is acted on only once. The new scene's Start
        // calls come with the next Frame.
        if (Host.levelToLoad is int level) Load(level);
    }

    public static void Act(string line)
    {
        // Splits at the first space only, so a name may contain spaces: "wait 2" gives "wait" and
        // "2".
        string[] words = line.Trim().Split(' ', 2);
        string name = words.Length > 1 ? words[1].Trim() : "";
        // Names must match exactly, and the first object made with that name wins. With no match,
        // target is null and click, press and release fall to the default case.
        var target = Host.Objects.Find(o => o.name == name);
        // Each handled action is followed by one frame, so Update sees its effect; wait replaces
        // this count.
        int frames = 1;
        switch (words[0])
        {
            case "click" when target != null:
                // A missing Button gives null, and a locked, hidden or disabled one gives false.
                // Both print the refusal, and the frame still runs.
                if (target.GetComponent<Button>()?.Click() != true) Console.WriteLine("can't click " + name);
                break;
            case "press" or "release" when target != null:
                if (target.activeInHierarchy) target.SendMessage(words[0] == "press" ? "OnPointerDown" : "OnPointerUp");
                else Console.WriteLine("can't " + line);
                break;
            // The key is only recorded here. The frame below lets Update see it, and Host.Frame
            // clears it at the end of that frame.
            case "key" when Enum.TryParse(name, out KeyCode key):
                Host.PressKey(key);
                break;
            case "wait" when float.TryParse(name, CultureInfo.InvariantCulture, out float seconds):
                // "wait 0.5" gives 4 frames and "wait 1" gives 8. "wait 0.05" rounds 0.4 to 0 and
                // runs no frame, and a negative time also runs none.
                frames = (int)Math.Round(seconds / FrameLength);
                break;
            // LevelComplete exists only in the race scene, so in the menu "finish" falls to the
            // default case. Activating it sends OnEnable to its levelunlock.
            case "finish" when Host.Objects.Find(o => o.name == "LevelComplete") is GameObject levelComplete:
                levelComplete.SetActive(true);
                break;
            default:
                Console.WriteLine("unknown action or name: " + line);
                return;
        }
        // Stops early when a frame makes a script quit. If a frame swaps the scene, the remaining
        // frames run in the new scene.
        for (int i = 0; i < frames && !Host.quit; i++) Frame();
    }

    public static void BuildMenu()
    {
        var menu = Make("Menu", null, true, typeof(main_menu), typeof(AudioSource)).GetComponent<main_menu>();
        var mainMenu = Make("Main_menu");
        OnClick(Make("Play", mainMenu), menu.play);
        OnClick(Make("More", mainMenu), menu.more);
        OnClick(Make("Quit", mainMenu), menu.quit);
        OnClick(Make("soundON"), menu.soundon);
        OnClick(Make("soundOFF", null, false, typeof(audioONOFF)), menu.soundof);
        var selection = Make("selection", null, false);
        var levels = Make("Levels", selection, true, typeof(level_image));
        // Each Level button is bound by name to main_menu's level_1 to level_10, and binding
        // throws if a method is missing. Only Level1 is made interactable here.
        for (int i = 1; i <= 10; i++)
            OnClick(Make("Level" + i, levels), (Action)Delegate.CreateDelegate(typeof(Action), menu, "level_" + i))
                .interactable = i == 1;
        OnClick(Make("Back", selection), menu.back);
        var moreDlg = Make("moreDlg", null, false);
        OnClick(Make("TryIt", moreDlg), menu.tryitBtn);
        OnClick(Make("Cancel", moreDlg), menu.cancelbtn);
        var quitshow = Make("quitshow", null, false);
        OnClick(Make("Yes", quitshow), menu.quityes);
        OnClick(Make("No", quitshow), menu.quitno);
        Make("loading", null, false);
        // Runs after every object exists, because a field can only be set to an object already in
        // Host.Objects. Scripts on active objects have already had OnEnable with their fields
        // unset; Start comes in the first Frame, after wiring.
        Wire();
    }

    /// <summary>The race for main_menu.levelNo, with the steering classes of that level where they exist.</summary>
    public static void BuildRace()
    {
        Make("Player", null, true, typeof(RCCCarControllerV2), typeof(threeplayer));
        for (int i = 1; i <= 3; i++) Make("Opponent" + i, null, true, typeof(SWS.splineMove));
        foreach (string count in new[] { "Count_3", "Count_2", "Count_1", "Go" }) Make(count, null, false);
        foreach (string sound in new[] { "Three", "Two", "One", "Go" }) Make("Sound_" + sound, null, true, typeof(AudioSource));
        Make("Timer", null, true, typeof(Timer1));
        Make("Time", null, true, typeof(Text));
        Make("GameOver", null, false);
        Make("LevelComplete", null, false, typeof(levelunlock));
        foreach (string tyre in new[] { "Left_Tyre", "Right_Tyre", "Center_Tyre" }) Make(tyre);
        // Left and Right get a steering class only when the assembly has one named for the current
        // level, such as LeftLevelTyreMovement_5. Otherwise they hold only a Transform, and
        // pressing them reaches no script.
        foreach (string side in new[] { "Left", "Right" })
            Make(side, null, true, new[] { typeof(main_menu).Assembly.GetType(side + "LevelTyreMovement_" + main_menu.levelNo) }
                .Where(type => type != null).ToArray());
        Make("Pedal", null, true, typeof(animationstop));
        for (int i = 1; i <= 10; i++) Make("Cycle" + i, null, true, typeof(Animation));
        Make("Wheel", null, true, typeof(wheelmove));
        Wire();
    }

    /// <summary>An object is parented and shown or hidden before its components come, as a scene loads.</summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, params Type[] components)
    {
        // The constructor adds the Transform and registers the object in Host.Objects, so Find and
        // Wire see it at once.
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent?.transform);
        // Set before any component is added. An object made inactive, or placed under an inactive
        // parent, then sends no OnEnable when its scripts arrive.
        gameObject.SetActive(active);
        foreach (var type in components) gameObject.AddComponent(type);
        return gameObject;
    }

    static Button OnClick(GameObject gameObject, Action listener)
    {
        var button = (Button)gameObject.AddComponent(typeof(Button));
        // Assigns rather than adds, so each button has one listener.
        button.onClick = listener;
        return button;
    }

    /// <summary>Sets each script's object and component fields to the object of the field's name, or of its alias.</summary>
    static void Wire()
    {
        var aliases = new Dictionary<string, string>
        {
            ["Opponent_cycle1"] = "Opponent1", ["Opponent_cycle2"] = "Opponent2", ["Opponent_cycle3"] = "Opponent3",
            ["game_over"] = "GameOver", ["LevelsPanel"] = "Levels",
        };
        // Only public instance fields are set, so static fields such as main_menu.levelNo keep
        // their values across scenes.
        foreach (var script in Host.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray())
            foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                string name = aliases.GetValueOrDefault(field.Name, field.Name);
                // Compares names case-insensitively and takes the first match in creation order.
                var target = Host.Objects.Find(o => string.Equals(o.name, name, StringComparison.OrdinalIgnoreCase));
                // A GameObject field gets the object itself. Any other field gets the object's
                // first component of a fitting type: a Transform-typed field gets the Transform,
                // and an int or string field finds nothing.
                object value = field.FieldType == typeof(GameObject) ? target
                    : target?.GetComponents<Component>().FirstOrDefault(field.FieldType.IsInstanceOfType);
                // An unmatched field keeps whatever value it had before.
                if (value != null) field.SetValue(script, value);
            }
    }

    /// <summary>Each active object under its parent with what it shows, then the scene, audio and time scale.</summary>
    public static string Shows()
    {
        var text = new StringBuilder();
        foreach (var root in Host.Objects.Where(o => o.transform.parent == null)) Show(root, "", text);
        // Ends with this one status line and no newline after it.
        text.Append($"scene: {(Application.loadedLevel == RaceLevel ? "Race" : "Menu")}, audio paused: {AudioListener.pause}, time scale: {Time.timeScale}");
        return text.ToString();
    }

    static void Show(GameObject gameObject, string indent, StringBuilder text)
    {
        // An inactive object hides its whole subtree, even children that are active themselves.
        if (!gameObject.activeSelf) return;
        text.Append(indent + gameObject.name);
        // The first matching arm wins. A disabled Text still shows its text, and a disabled but
        // interactable Button shows "Button off". After eight frames Wheel shows y=120.
        foreach (var component in gameObject.GetComponents<Component>())
            text.Append(component switch
            {
                Text label => $" \"{label.text}\"",
                Button { interactable: false } => " locked",
                Animation { isPlaying: true } => " playing",
                Behaviour { enabled: false } => " " + component.GetType().Name + " off",
                Transform { eulerAngles.y: not 0 } turned => $" y={turned.eulerAngles.y}",
                _ => "",
            });
        text.AppendLine();
        foreach (Transform child in gameObject.transform) Show(child.gameObject, indent + "  ", text);
    }
}
