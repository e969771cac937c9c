// The host's part: builds the scenes "MainMenu" and "BasementMain" from the project's classes as
// their scene files would, with placeholder art and sound, and sets fields as the inspector would.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Created once and never rebuilt, so both scenes' settings panels get the same mixer and its
    /// values stay across scene loads.
    /// </summary>
    public static readonly AudioMixer mixer = new AudioMixer { name = "Mixer" };
    /// <summary>
    /// Holds every object made by Panel, in build order. Each scene build clears it, so Screen
    /// lists only the current scene's panels.
    /// </summary>
    public static List<GameObject> panels = new();
    public static AudioSource music;
    public static AudioSource sfx;
    /// <summary>
    /// Set only by BuildBasement; Screen reads them only while that scene is active.
    /// </summary>
    public static GameObject player;
    public static GameObject hitbox;
    public static Image[] hearts;

    /// <summary>
    /// Engine.LoadScene calls the builder after removing the old scene's objects, then runs Awake
    /// on the new scripts.
    /// </summary>
    public static void Register()
    {
        SceneManager.sceneBuilders["MainMenu"] = BuildMainMenu;
        SceneManager.sceneBuilders["BasementMain"] = BuildBasement;
    }

    static void BuildMainMenu()
    {
        panels.Clear();
        // Arguments run left to right, so Audio() sets music and sfx before the tuples after it
        // read them.
        Add<AudioManager>(Audio(), ("musicSource", music), ("SFXSource", sfx), ("backgroundMenu", Clip("menu theme")), ("click", Clip("click")));
        GameObject canvas = Make("Canvas");
        Add<MainMenu>(canvas, ("main", Panel("Main", canvas)), ("settings", Settings(canvas)));
    }

    static void BuildBasement()
    {
        panels.Clear();
        Add<BasementAudioManager>(Audio(), ("musicSource", music), ("SFXSource", sfx), ("backgroundGame", Clip("basement theme")), ("slash", Clip("slash")), ("dash", Clip("dash")));

        // Room's trigger checks for the "Player" tag, and the Rigidbody2D lets PlayerController
        // move the player by velocity.
        player = Make("Player", null, 0, 0, "Player");
        Events(player, ("Death", "EndGame", 1f));
        player.AddComponent<Rigidbody2D>();
        Box(player, 0.8f, 0.8f, false);
        // A 3 by 3 trigger tagged "Attack"; PlayerController.Start hides it and each attack shows
        // it for attackTime.
        hitbox = Make("Hitbox", player, 0, 0, "Attack");
        Box(hitbox, 3f, 3f, true);
        Add<PlayerController>(player, ("attackHitbox", hitbox));

        GameObject hud = Make("HUD");
        Add<GameController>(Make("GameController"), ("statsText", Make("Stats", hud).AddComponent<Text>()));
        hearts = new Image[6];
        for (int i = 0; i < hearts.Length; i++)
            hearts[i] = Make("Heart", hud).AddComponent<Image>();
        Add<Health>(hud, ("hearts", hearts), ("fullHeart", Art("full")), ("heart3", Art("3/4")), ("heart2", Art("1/2")), ("heart1", Art("1/4")), ("emptyHeart", Art("empty")));
        GameObject crossfade = Make("Crossfade");
        crossfade.AddComponent<Animator>();
        GameObject floorText = Make("FloorText", crossfade);
        floorText.AddComponent<TextMeshProUGUI>();
        Add<Crossfade>(crossfade, ("floorText", floorText));

        // CameraController keeps z at -10 while it moves the camera. At 30 units per second,
        // crossing to a neighbour 20 units away takes about 0.67 s, 14 frames of 0.05 s.
        Add<CameraController>(Make("Main Camera", null, 0, 0), ("moveSpeedWhenRoomChange", 30f)).transform.position = new Vector3(0, 0, -10);
        Make("Minimap Camera", null, 0, 5).AddComponent<MinimapCamera>();

        GameObject pause = Make("PauseMenu");
        GameObject ui = Panel("Pause menu", pause);
        Add<PauseMenu>(pause, ("pauseMenuUI", ui), ("resumeMenu", Panel("Resume", ui)), ("settingsMenu", Settings(ui)));

        // This is the enemy template handed to the spawner. notInRoom starts true until
        // RoomController.OnPlayerEnterRoom sets it for the room the player enters.
        GameObject enemy = Make("Enemy");
        enemy.AddComponent<SpriteRenderer>();
        Events(enemy, ("Attack", "StopAttacking", 0.5f), ("Damage", "EndDamage", 0.3f), ("Death", "Destroy", 0.5f));
        Box(enemy, 0.8f, 0.8f, false);
        Add<EnemyController>(enemy, ("hp", 3f), ("range", 4f), ("speed", 2f), ("attackRange", 1f), ("attackFinishRange", 0.5f), ("notInRoom", true));

        GameObject chest = Make("Chest");
        chest.AddComponent<SpriteRenderer>();
        Box(chest, 1f, 1f, false);
        Add<Chest>(chest, ("chestOpenedSprite", Art("opened chest")), ("spriteRenderer", chest.GetComponent<SpriteRenderer>()), ("itemSprite", Make("Item", chest).AddComponent<SpriteRenderer>()), ("itemSprites", Enumerable.Range(0, 10).Select(i => Art("item " + i)).ToArray()));

        GameObject start = Room("Start");
        // A 1 by 1 trigger with the Collision script, 4 right of and 3 up from the start room's
        // centre.
        Add<Collision>(Box(Make("Hazard", start, 4, 3), 1f, 1f, true).gameObject);

        GameObject empty = Room("Empty");
        // Enemy counts 1 and 2 and chest counts 0 and 1 go in as minSpawn and maxSpawn.
        RoomSpawner.RandomSpawner[] spawners = { Spawner("Enemy", enemy, 1, 2), Spawner("Chest", chest, 0, 1) };
        // tiles is the GridController that Room added; its Start calls the spawner once the floor
        // points exist.
        Add<RoomSpawner>(empty, ("tiles", empty.GetComponent<GridController>()), ("spawnerData", spawners));

        GameObject end = Room("End");
        GameObject trapdoor = Make("Trapdoor", end, 0, -3);
        Box(trapdoor, 1f, 1f, true);
        trapdoor.AddComponent<SpriteRenderer>();
        Add<TransitionController>(trapdoor, ("spriteRenderer", trapdoor.GetComponent<SpriteRenderer>()), ("openedTrapdoor", Art("opened trapdoor")));
        GameObject boss = Make("Slime", end, 0, 2);
        Events(boss, ("Jump", "Jump", 0.2f), ("Jump", "FinishJump", 0.7f), ("Damaged", "FinishDamage", 0.3f), ("Death", "Destroy", 0.5f));
        boss.AddComponent<SpriteRenderer>();
        boss.AddComponent<Rigidbody2D>();
        Box(boss, 1.5f, 1.5f, false);
        Add<SlimeBoss>(boss, ("jumpForce", 6f), ("jumpCooldown", 2f));

        GameObject dungeon = Make("Dungeon");
        // RoomController finds prefabs by name, so "Start", "Empty" and "End" must match the names
        // DungeonGenerator passes to LoadRoom.
        Add<RoomController>(dungeon, ("roomPrefabs", new[] { start, empty, end }));
        Add<DungeonGenerator>(dungeon, ("dungeonGenerationData", Set(ScriptableObject.CreateInstance<DungeonGenerationData>(), ("numberOfCrawlers", 2), ("iterationMin", 3), ("iterationMax", 6))));
        // Taking the templates out of the scene's object list keeps them from getting Awake, Start
        // or Update and from being found; only their clones act.
        foreach (GameObject prefab in new[] { enemy, chest, start, empty, end })
            Engine.Prefab(prefab);
    }

    // A 20 by 12 room with its trigger, grid and a door on each side.
    static GameObject Room(string name)
    {
        GameObject room = Make(name);
        // RoomController also spaces rooms by Width and Height, X times 20 and Y times 12, so the
        // triggers of neighbouring rooms meet edge to edge without overlapping.
        Add<Room>(room, ("Width", 20), ("Height", 12));
        Box(room, 20f, 12f, true);
        room.AddComponent<GridController>();
        (Door.DoorType type, float x, float y)[] doors = { (Door.DoorType.left, -10, 0), (Door.DoorType.right, 10, 0), (Door.DoorType.top, 0, 6), (Door.DoorType.bottom, 0, -6) };
        foreach (var (type, x, y) in doors)
        {
            GameObject door = Make(type + " door", room, x, y);
            Add<Door>(door, ("doorType", type));
            // Doors sit on the room's edges with their colliders disabled, so they block nothing
            // until Room.CloseDoors turns them on. RoomController removes doors that have no
            // neighbour.
            Box(door, 2f, 2f, false).enabled = false;
        }
        return room;
    }

    static RoomSpawner.RandomSpawner Spawner(string name, GameObject item, int min, int max)
    {
        return new RoomSpawner.RandomSpawner { name = name, spawnerData = Set(ScriptableObject.CreateInstance<SpawnerData>(), ("itemToSpawn", item), ("minSpawn", min), ("maxSpawn", max)) };
    }

    static GameObject Settings(GameObject parent)
    {
        GameObject panel = Panel("Settings", parent);
        SettingsScript settings = panel.AddComponent<SettingsScript>();
        GameObject audioTab = Panel("Audio tab", panel);
        Slider sfxSlider = Make("SFX", audioTab).AddComponent<Slider>();
        Slider musicSlider = Make("Music", audioTab).AddComponent<Slider>();
        // The slider value is dropped; the script gets the sliders through its fields.
        sfxSlider.onValueChanged += v => settings.SetSFXVolume();
        musicSlider.onValueChanged += v => settings.SetMusicVolume();
        Set(settings, ("audioSettings", audioTab), ("controlsSettings", Panel("Controls tab", panel)), ("audioMixer", mixer), ("sfxSlider", sfxSlider), ("musicSlider", musicSlider));
        return panel;
    }

    /// <summary>
    /// One object tagged "Audio" holds both sources, and PlayerController finds the audio manager
    /// by that tag.
    /// </summary>
    static GameObject Audio()
    {
        GameObject audio = Make("Audio", null, 0, 0, "Audio");
        music = audio.AddComponent<AudioSource>();
        sfx = audio.AddComponent<AudioSource>();
        return audio;
    }

    /// <summary>
    /// The parent is set first, so x and y end up relative to it.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        GameObject gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.parent = parent?.transform;
        gameObject.transform.localPosition = new Vector3(x, y);
        return gameObject;
    }

    static GameObject Panel(string name, GameObject parent)
    {
        GameObject panel = Make(name, parent);
        panels.Add(panel);
        return panel;
    }

    static void Events(GameObject gameObject, params (string parameter, string message, float delay)[] events)
    {
        Animator animator = gameObject.GetComponent<Animator>() ?? gameObject.AddComponent<Animator>();
        foreach (var e in events)
            animator.AddEvent(e.parameter, e.message, e.delay);
    }

    static BoxCollider2D Box(GameObject gameObject, float width, float height, bool trigger)
    {
        BoxCollider2D box = gameObject.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static T Add<T>(GameObject gameObject, params (string field, object value)[] fields) where T : Component, new()
    {
        return Set(gameObject.AddComponent<T>(), fields);
    }

    /// <summary>
    /// Fields are looked up on T, private ones included, as the inspector would fill serialized
    /// fields. A name that T lacks makes GetField return null and SetValue throw.
    /// </summary>
    static T Set<T>(T target, params (string field, object value)[] fields)
    {
        foreach (var (field, value) in fields)
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        return target;
    }

    static Sprite Art(string name) => new Sprite { name = name };
    static AudioClip Clip(string name) => new AudioClip { name = name };
}
