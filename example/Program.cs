// The host's part: starts at "MainMenu", reads one command a line, runs frames, turns the
// commands into input and prints what the screen would show after each.
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public const float FrameTime = 0.05f;

    public static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine(Run(line) ?? Screen());
        }
    }

    public static void Start()
    {
        Scenes.Register();
        Application.quitRequested = false;
        SceneManager.LoadSceneAsync("MainMenu");
        Wait(0.1f);
    }

    /// <summary>
    /// click METHOD | slider NAME VALUE | key NAME | mouse | hold up|down|left|right SECONDS |
    /// wait SECONDS. Gives an error text, or null once done.
    /// </summary>
    public static string Run(string command)
    {
        string[] words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "click":
                // A button calls a public method of an active script.
                foreach (MonoBehaviour script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
                {
                    MethodInfo method = script.GetType().GetMethod(words[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                    if (method != null && script.isActiveAndEnabled)
                    {
                        method.Invoke(script, null);
                        return Wait(0.1f);
                    }
                }
                return "no button calls " + words[1];
            case "slider":
                Slider slider = UnityEngine.Object.FindObjectsOfType<Slider>().FirstOrDefault(s => s.name.Equals(words[1], StringComparison.OrdinalIgnoreCase));
                if (slider == null)
                    return "no slider " + words[1];
                slider.value = float.Parse(words[2]);
                return Wait(0.1f);
            case "key":
                Input.keysDown.Add(Enum.Parse<KeyCode>(words[1], true));
                return Wait(0.1f);
            case "mouse":
                Input.mouseDown = true;
                return Wait(0.1f);
            case "hold":
                Input.horizontal = words[1] == "right" ? 1 : words[1] == "left" ? -1 : 0;
                Input.vertical = words[1] == "up" ? 1 : words[1] == "down" ? -1 : 0;
                Wait(float.Parse(words[2]));
                Input.horizontal = Input.vertical = 0;
                return Wait(0.1f);
            case "wait":
                return Wait(float.Parse(words[1]));
        }
        return "commands: click METHOD, slider NAME VALUE, key NAME, mouse, hold DIRECTION SECONDS, wait SECONDS, quit";
    }

    public static string Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / FrameTime) && !Application.quitRequested; i++)
            Engine.Frame(FrameTime);
        return null;
    }

    public static string Screen()
    {
        string screen = $"== {SceneManager.activeSceneName}, time scale {Time.timeScale}, cursor {(Cursor.visible ? "shown" : "hidden")} ({Cursor.lockState})"
            + $"\npanels: {string.Join(", ", Scenes.panels.Where(p => p.activeInHierarchy).Select(p => p.name))}"
            + $"\nmusic: {(Scenes.music.isPlaying ? Scenes.music.clip.name : "none")}{(Scenes.music.loop ? " (loop)" : "")}; last sound: {Scenes.sfx.played.LastOrDefault()?.name}"
            + $"\nmixer: {Volume("volumeSFX")}, {Volume("volumeMusic")}";
        if (Application.quitRequested)
            return screen + "\nthe game has quit";
        if (SceneManager.activeSceneName != "BasementMain")
            return screen;
        Room current = CameraController.instance.currRoom;
        return screen
            + $"\nplayer {At(Scenes.player)}, health {GameController.Health}/{GameController.MaxHealth}, hearts: {string.Join(" ", Scenes.hearts.Where(h => h.enabled).Select(h => h.sprite.name))}"
            + $"\nstats (speed, damage, crit, luck): {GameController.instance.statsText.text.Replace("\n", " ")}"
            + $"\n{UnityEngine.Object.FindObjectsOfType<TextMeshProUGUI>()[0].text}; camera {At(CameraController.instance.gameObject)}"
            + $"\nrooms: {string.Join(" ", RoomController.instance.loadedRooms.Select(r => $"{r.name}({r.X},{r.Y})"))}; current: {(current ? $"{current.name}({current.X},{current.Y})" : "none")}"
            + $"\nenemies: {string.Join("; ", UnityEngine.Object.FindObjectsOfType<EnemyController>().Select(e => $"{At(e.gameObject)} hp {e.hp} {e.currentState}"))}"
            + $"\nchests: {string.Join("; ", UnityEngine.Object.FindObjectsOfType<Chest>().Select(c => $"{At(c.gameObject)} {c.GetComponentsInChildren<SpriteRenderer>().Last().sprite?.name ?? "closed"}"))}"
            + $"\nboss: {string.Join("", UnityEngine.Object.FindObjectsOfType<SlimeBoss>().Select(b => $"{At(b.gameObject)} hp {b.hp}"))}"
            + $"; trapdoor: {string.Join("", UnityEngine.Object.FindObjectsOfType<TransitionController>().Select(t => $"{At(t.gameObject)} {t.GetComponent<SpriteRenderer>().sprite?.name ?? "closed"}"))}";
    }

    static string Volume(string name)
    {
        return Scenes.mixer.GetFloat(name, out float value) ? $"{name} {value:0.0} dB" : $"{name} unset";
    }

    static string At(GameObject gameObject)
    {
        Vector3 p = gameObject.transform.position;
        return $"({p.x:0.0}, {p.y:0.0})";
    }
}
