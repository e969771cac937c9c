// The host's part: starts at "MainMenu", reads one command a line, runs frames, turns the
// commands into input and prints what the screen would show after each.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Drives the game as a text session. Start registers the scene builders and requests "MainMenu",
/// then runs two frames: the load happens at the end of the first, and the new scripts get Start
/// and Update in the second. Main prints Screen, then for each input line prints Run's error text
/// or a fresh Screen. Run turns commands into method calls, slider values or input flags, and Wait
/// advances the engine in fixed frames.
/// </summary>
public static class Program
{
    public const float FrameTime = 0.05f;

    public static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Console.WriteLine(Run(line) ?? Screen());
    }

    public static void Start()
    {
        Scenes.Register();
        Application.quitRequested = false;
        SceneManager.LoadSceneAsync("MainMenu");
        Wait(0.1f);
    }

    // Runs a command and the frames it takes; gives an error text, or null.
    public static string Run(string command)
    {
        // Appending an empty word sends an empty line to the default case with its help text, and
        // gives words[1] even after a one-word command.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("").ToArray();
        switch (words[0])
        {
            // Only a method that the script's own type declares counts, so "click Invoke" is not
            // matched by MonoBehaviour.Invoke on every script. Only scripts on active objects are
            // searched, and the method is called with no arguments.
            case "click":
                // A button calls a public method of an active script.
                var method = Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.enabled).Select(s => (s, m: s.GetType().GetMethod(words[1]))).FirstOrDefault(c => c.m?.DeclaringType == c.s.GetType());
                if (method.m == null)
                    return "no button calls " + words[1];
                method.m.Invoke(method.s, null);
                break;
            case "slider":
                // Object names are lowered but the typed word is not, so "slider sfx" finds the
                // "SFX" slider and "slider SFX" does not.
                Slider slider = Object.FindObjectsOfType<Slider>().FirstOrDefault(s => s.name.ToLower() == words[1]);
                if (slider == null)
                    return "no slider " + words[1];
                slider.value = float.Parse(words[2]);
                break;
            case "key":
                // Case is ignored, so "escape" parses to KeyCode.Escape. Engine.Frame clears the
                // key after one frame, so only the first frame of the closing Wait sees it down.
                Input.keysDown.Add(Enum.Parse<KeyCode>(words[1], true));
                break;
            case "mouse":
                Input.mouseDown = true;
                break;
            case "hold":
                // For "hold left 1" this gives horizontal -1 and vertical 0 for 20 frames; an
                // unknown direction leaves both at 0 and only waits.
                Input.horizontal = words[1] == "right" ? 1 : words[1] == "left" ? -1 : 0;
                Input.vertical = words[1] == "up" ? 1 : words[1] == "down" ? -1 : 0;
                Wait(float.Parse(words[2]));
                Input.horizontal = Input.vertical = 0;
                break;
            case "wait":
                return Wait(float.Parse(words[1]));
            default:
                return "commands: click METHOD, slider sfx|music VALUE, key escape|space, mouse, hold up|down|left|right SECONDS, wait SECONDS, quit";
        }
        // Two more frames, so a requested scene has loaded and started before Screen reads it.
        return Wait(0.1f);
    }

    public static string Wait(float seconds)
    {
        // The count is rounded: 0.12 s gives 2 frames and 0.13 s gives 3. A quit request stops the
        // loop early.
        for (int i = 0; i < Math.Round(seconds / FrameTime) && !Application.quitRequested; i++)
            Engine.Frame(FrameTime);
        return null;
    }

    public static string Screen()
    {
        Scenes.mixer.GetFloat("volumeSFX", out float sfx);
        Scenes.mixer.GetFloat("volumeMusic", out float music);
        string screen = $"== {SceneManager.activeSceneName}, time scale {Time.timeScale}, cursor {(Cursor.visible ? "shown" : "hidden")} ({Cursor.lockState})"
            + $"\npanels: {string.Join(", ", Scenes.panels.Where(p => p.activeInHierarchy).Select(p => p.name))}"
            + $"\nmusic: {(Scenes.music.isPlaying ? Scenes.music.clip.name : "none")}; last sound: {Scenes.sfx.played.LastOrDefault()?.name}; mixer: SFX {sfx:0.0} dB, music {music:0.0} dB";
        // The remaining lines use objects that exist only in the basement, so they are skipped
        // elsewhere and after quitting.
        if (Application.quitRequested || SceneManager.activeSceneName != "BasementMain")
            return screen + (Application.quitRequested ? "\nthe game has quit" : "");
        Room current = CameraController.instance.currRoom;
        return screen
            + $"\nplayer {At(Scenes.player.transform)}, health {GameController.Health}/{GameController.MaxHealth}, hearts: {string.Join(" ", Scenes.hearts.Where(h => h.enabled).Select(h => h.sprite.name))}"
            + $"\nstats (speed, damage, crit, luck): {GameController.instance.statsText.text.Replace("\n", " ")}"
            + $"\n{Object.FindObjectsOfType<TextMeshProUGUI>()[0].text}; camera {At(CameraController.instance)}"
            + $"\nrooms: {string.Join(" ", RoomController.instance.loadedRooms.Select(r => $"{r.name}({r.X},{r.Y})"))}; current: {(current ? $"{current.name}({current.X},{current.Y})" : "none")}"
            + $"\nenemies: {string.Join("; ", Object.FindObjectsOfType<EnemyController>().Select(e => $"{At(e)} hp {e.hp} {e.currentState}"))}"
            + $"\nchests: {string.Join("; ", Object.FindObjectsOfType<Chest>().Select(c => $"{At(c)} {c.GetComponentsInChildren<SpriteRenderer>()[1].sprite?.name ?? "closed"}"))}"
            + $"\nboss: {string.Join("", Object.FindObjectsOfType<SlimeBoss>().Select(b => $"{At(b)} hp {b.hp}"))}"
            + $"; trapdoor: {string.Join("", Object.FindObjectsOfType<TransitionController>().Select(t => $"{At(t)} {t.GetComponent<SpriteRenderer>().sprite?.name ?? "closed"}"))}";
    }

    static string At(Component thing)
    {
        Vector3 p = thing.transform.position;
        return $"({p.x:0.0}, {p.y:0.0})";
    }
}
