// The start, doing the engine's part: loads the scene (Scene.cs), runs frames and turns typed
// commands, one a line, into clicks, slider drags and swipes, printing what the game prints.
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Every Engine.Step in this class advances by this one frame length, and Wait divides by it to
    /// count frames: 2 seconds are 60 steps.
    /// </summary>
    public const float Frame = 1f / 30f;
    const string Usage = "commands: click NAME | slide NAME VALUE | swipe left|right|up|down | wait SECONDS | show | quit";

    public static void Main()
    {
        Start();
        Console.WriteLine(Usage);
        string line;
        // Application.quitRequested is tested before each read, so the loop ends as soon as a quit
        // is requested instead of waiting for one more line; a null from ReadLine at end of input
        // ends it too.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            string output = Run(line);
            // Commands that succeed return an empty string, so only errors, the usage text and
            // show output are printed.
            if (output.Length > 0) Console.WriteLine(output);
        }
    }

    /// <summary>Loads the scene and runs its first frame.</summary>
    public static void Start()
    {
        Scene.Load();
        Engine.Step(Frame);
    }

    /// <summary>
    /// Splits on spaces and tabs with empty pieces dropped, then matches the first word together
    /// with the exact word count; a wrong count, a non-numeric value or an unknown word all return
    /// the usage text. For example "slide SensitivitySlider 0.3" has three words and a numeric last
    /// word, so it calls Slide with 0.3.
    /// </summary>
    public static string Run(string line)
    {
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        float number = 0;
        // The last word is parsed with the invariant culture, so the decimal point is a dot on
        // every machine; the Length > 1 test short-circuits before the index, which would be -1 on
        // an empty line, and keeps a one-word command from being parsed as a number.
        bool numeric = words.Length > 1 && float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        if (words.Length == 0) return "";
        if (words[0] == "click" && words.Length == 2) return Click(words[1]);
        if (words[0] == "slide" && words.Length == 3 && numeric) return Slide(words[1], number);
        if (words[0] == "swipe" && words.Length == 2) return Swipe(words[1]);
        if (words[0] == "wait" && words.Length == 2 && numeric) return Wait(number);
        if (words[0] == "show" && words.Length == 1) return Show();
        if (words[0] == "quit" && words.Length == 1) { Application.Quit(); return ""; }
        return Usage;
    }

    /// <summary>NGUI's click: only an active button whose collider is enabled takes it.</summary>
    static string Click(string name)
    {
        // GameObject.Find returns only active objects, so a button on a hidden screen reports as
        // missing. The checks run in order: not found, then no NGUIButtonAction or BoxCollider,
        // then a disabled collider; only a button passing all three gets OnClick through
        // SendMessage, followed by one frame so its effects have run before the next command.
        GameObject button = GameObject.Find(name);
        if (button == null) return "no active object named " + name;
        BoxCollider box = button.GetComponent<BoxCollider>();
        if (button.GetComponent<NGUIButtonAction>() == null || box == null) return name + " is not a button";
        if (!box.enabled) return name + " does not take clicks now (its collider is disabled)";
        button.SendMessage("OnClick");
        Engine.Step(Frame);
        return "";
    }

    /// <summary>Moves a slider as a drag would.</summary>
    static string Slide(string name, float value)
    {
        GameObject go = GameObject.Find(name);
        UISlider slider = go == null ? null : go.GetComponent<UISlider>();
        if (slider == null) return "no active slider named " + name;
        slider.sliderValue = value;
        Engine.Step(Frame);
        return "";
    }

    /// <summary>One finger swiping 200 px from the screen centre, as the device reports it.</summary>
    static string Swipe(string direction)
    {
        Vector2 step;
        if (direction == "left") step = new Vector2(-50, 0);
        else if (direction == "right") step = new Vector2(50, 0);
        else if (direction == "up") step = new Vector2(0, 50);
        else if (direction == "down") step = new Vector2(0, -50);
        else return Usage;
        // The swipe starts at the screen centre and makes four 50-pixel moves, 200 pixels in all:
        // on an 800 by 600 screen a right swipe goes from (400, 300) to (600, 300). Up is positive
        // y, and every event uses finger 0.
        Vector2 position = new Vector2(Screen.width / 2, Screen.height / 2);
        FingerGestures.RaiseFingerDown(0, position);
        FingerGestures.RaiseFingerMoveBegin(0, position);
        for (int i = 0; i < 4; i++)
        {
            position = position + step;
            FingerGestures.RaiseFingerMove(0, position);
        }
        FingerGestures.RaiseFingerMoveEnd(0, position);
        FingerGestures.RaiseFingerUp(0, position, 0.2f);
        Engine.Step(Frame);
        return "";
    }

    /// <summary>Runs frames of 1/30 s for that long.</summary>
    static string Wait(float seconds)
    {
        // The frame count is seconds / Frame rounded: 0.5 s gives 15 frames, while 0.01 s rounds
        // to 0 and a negative time runs none. The loop also stops early once a quit is requested.
        for (int i = 0; i < Math.Round(seconds / Frame) && !Application.quitRequested; i++)
            Engine.Step(Frame);
        return "";
    }

    /// <summary>The active screens, every label, slider and sprite, and the player's state.</summary>
    static string Show()
    {
        GameManager game = Camera.main.GetComponent<GameManager>();
        StringBuilder text = new StringBuilder();
        text.Append("time ").Append(Time.time.ToString("F1", CultureInfo.InvariantCulture)).Append(" s, time scale ").Append(Time.timeScale).AppendLine();
        text.Append("active:");
        // Each public field of GameGUIManager is read by reflection; a field that does not hold a
        // GameObject gives null from the as cast and is skipped, so the line lists only screens
        // and objects that are active.
        foreach (FieldInfo field in typeof(GameGUIManager).GetFields())
        {
            GameObject go = field.GetValue(game.GUIManager) as GameObject;
            if (go != null && go.active) text.Append(' ').Append(go.name);
        }
        text.AppendLine();
        // FindObjectsOfType returns only active objects, so widgets on hidden screens are left out
        // of these lists.
        foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
            text.Append("  ").Append(label.name).Append(": ").Append(label.text).AppendLine();
        foreach (UISlider slider in UnityEngine.Object.FindObjectsOfType(typeof(UISlider)))
            text.Append("  ").Append(slider.name).Append(" = ").Append(slider.sliderValue.ToString("F2", CultureInfo.InvariantCulture)).AppendLine();
        foreach (UISprite sprite in UnityEngine.Object.FindObjectsOfType(typeof(UISprite)))
            text.Append("  ").Append(sprite.name).Append(" sprite ").Append(sprite.spriteName).Append(sprite.enabled ? " (shown)" : " (hidden)").AppendLine();
        foreach (UICheckbox check in UnityEngine.Object.FindObjectsOfType(typeof(UICheckbox)))
            if (check.isChecked) text.Append("  checked: ").Append(check.name).AppendLine();
        if (game.Player == null)
        {
            text.Append("no player");
            return text.ToString();
        }
        CharacterControl player = game.Player.GetComponent<CharacterControl>();
        PlayerVar state = game.PlayerVarManager;
        // IsAlive reports the character's control flag, which is false both while stunned after a
        // hit and after death, hence "not in control" rather than dead.
        text.AppendFormat(CultureInfo.InvariantCulture,
            "player {0}: {1}, lives {2}, lap {3}, meters {4:F1}, score {5:F0}, coins {6}, lane {7}, height {8:F2}",
            player.CharacterType, player.IsAlive() ? "alive" : "not in control", state.Life, state.Lap,
            player.CurrentMeters, player.CurrentScores, player.CurrentCoins, player.Lane, player.transform.position.y);
        PlayerEffect effect = player.PlayerEffect;
        if (effect.PropMagnet.active) text.Append(", magnet");
        if (effect.PropProtect.active) text.Append(", shield");
        if (effect.PropRocket.enabled) text.Append(", rocket");
        if (effect.GlideSmook.active) text.Append(", gliding");
        return text.ToString();
    }
}
