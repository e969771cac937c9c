/*
 * Tests drive the whole game through Program: Start opens the main menu, Run gives one text
 * command (a click, a key, a slider value, a mouse press or a held direction), and Wait lets game
 * time pass. Results are read from the static Scenes, GameController, RoomController and
 * CameraController and from object lookups. These statics, the Input fields, Random and Time are
 * shared by every test, so the assembly runs tests one at a time and each test begins with Start
 * or Play.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job through the scenes that the example builds, driven by its commands.
public class JobTests
{
    /// <summary>
    /// Names of the active panels, in the order of Scenes.panels, so an assert checks both which
    /// panels show and their order.
    /// </summary>
    static string[] Panels() => Scenes.panels.Where(p => p.activeInHierarchy).Select(p => p.name).ToArray();
    /// <summary>
    /// Sprite names of the enabled heart images; the asserts below fit four health points a heart
    /// and two a half, so 6 health gives "full", "1/2".
    /// </summary>
    static string[] Hearts() => Scenes.hearts.Where(h => h.enabled).Select(h => h.sprite.name).ToArray();
    static Vector3 PlayerAt => Scenes.player.transform.position;

    /// <summary>
    /// Seeding Random before Start makes the layout repeat, and the tests below pick rooms, enemies
    /// and chests from the layout seed 1 builds.
    /// </summary>
    internal static void Play(int seed = 1)
    {
        Random.InitState(seed);
        Program.Start();
        Program.Run("click PlayGame");
        Program.Wait(0.2f);
    }

    /// <summary>
    /// Teleports the player and waits 0.1 s so the game can react to the new position before the
    /// next assert.
    /// </summary>
    static void MovePlayer(Vector3 position)
    {
        Scenes.player.transform.position = position;
        Program.Wait(0.1f);
    }

    [Fact]
    public void MainMenu()
    {
        Program.Start();
        Assert.Equal((true, true, true, CursorLockMode.None), (Scenes.music.isPlaying, Scenes.music.loop, Cursor.visible, Cursor.lockState));
        Assert.Equal(new[] { "Main" }, Panels());
        Program.Run("click ShowSettings");
        // Settings opens on the audio tab, and the button press plays the click sound.
        Assert.Equal(new[] { "Settings", "Audio tab" }, Panels());
        Assert.Equal("click", Scenes.sfx.played.Last().name);
        Program.Run("click HideSettings");
        Assert.Equal(new[] { "Main" }, Panels());
        Program.Run("click CloseGame");
        Assert.True(Application.quitRequested);
        // Quit only raises the flag, so Start can load the menu again.
        Program.Start();
        Program.Run("click PlayGame");
        Assert.Equal("BasementMain", SceneManager.activeSceneName);
    }

    [Fact]
    public void Settings()
    {
        Program.Start();
        Program.Run("click ShowSettings");
        Program.Run("click ControlsSettings");
        Assert.Equal(new[] { "Settings", "Controls tab" }, Panels());
        Program.Run("click AudioSettings");
        // The expected mixer values match 20·log10 of the slider value: 0.1 gives -20, 0.01 gives
        // -40.
        Program.Run("slider sfx 0.1");
        Program.Run("slider music 0.01");
        Scenes.mixer.GetFloat("volumeSFX", out float sfx);
        Scenes.mixer.GetFloat("volumeMusic", out float music);
        Assert.Equal((-20f, -40f), (sfx, music));
        Program.Run("click CloseSettings");
        Assert.Empty(Panels());
    }

    [Fact]
    public void GameStartsAFreshRun()
    {
        Play();
        // Luck and health are changed, then the run is quit and restarted; every stat must be back
        // at its start value.
        GameController.Luck = 50;
        GameController.DamagePlayer(3);
        Program.Run("key escape");
        Program.Run("click Quit");
        Program.Run("click PlayGame");
        Assert.Equal((8, 8, 6f, 1f, 1.5f, 1), (GameController.Health, GameController.MaxHealth, GameController.MoveSpeed, GameController.AttackDamage, GameController.CriticDamage, GameController.Luck));
        // The stats text holds move speed, attack, critic damage and luck, one per line.
        Assert.Equal("6\n1\n1.5\n1\n", GameController.instance.statsText.text);
        Assert.Equal(new[] { "full", "full" }, Hearts());
        Assert.Equal(("basement theme", true, true), (Scenes.music.clip.name, Scenes.music.isPlaying, Scenes.music.loop));
        // The label counts floors from 1 while floorNumber starts at 0.
        Assert.Equal("Floor 1", Object.FindObjectsOfType<TMPro.TextMeshProUGUI>()[0].text);
    }

    [Fact]
    public void FloorGeneration()
    {
        Play();
        var rooms = RoomController.instance.loadedRooms;
        var positions = rooms.Select(r => new Vector2Int(r.X, r.Y)).ToList();
        Assert.Equal(positions.ToHashSet(), DungeonCrawlerController.positionsVisited.ToHashSet());
        Assert.Equal(positions.Count, positions.Distinct().Count());
        Assert.Equal("Start", rooms.Single(r => r.X == 0 && r.Y == 0).name);
        Assert.Equal("End", rooms.MaxBy(r => r.X * r.X + r.Y * r.Y).name);
        // Each room has one door per room one grid step away, so a room with neighbours left and
        // above has two doors.
        Assert.All(rooms, r => Assert.Equal(positions.Count(p => System.Math.Abs(p.x - r.X) + System.Math.Abs(p.y - r.Y) == 1), r.GetComponentsInChildren<Door>().Length));
        var spawned = Object.FindObjectsOfType<EnemyController>().Select(e => e.transform).Concat(Object.FindObjectsOfType<Chest>().Select(c => c.transform)).ToList();
        // Enemies and chests never share a position and spawn only in rooms named Empty.
        Assert.Equal(spawned.Count, spawned.Select(t => t.position).Distinct().Count());
        Assert.All(spawned, t => Assert.Equal("Empty", t.GetComponentInParent<Room>().name));
        Program.Run("key escape");
        Program.Run("click Quit");
        Program.Run("click PlayGame");
        // After a restart the visited set must hold the new floor alone, not add to the old one.
        Assert.Equal(RoomController.instance.loadedRooms.Count, DungeonCrawlerController.positionsVisited.Count);
    }

    [Fact]
    public void EnteringARoom()
    {
        Play();
        Room room = RoomController.instance.loadedRooms.First(r => r.GetComponentInChildren<EnemyController>() != null);
        // Five units below the room's centre, the camera takes it as the current room and only
        // that room's enemies leave Idle.
        MovePlayer(room.transform.position + new Vector3(0, -5));
        Assert.Equal(room, CameraController.instance.currRoom);
        Assert.All(Object.FindObjectsOfType<EnemyController>(), e => Assert.Equal(e.GetComponentInParent<Room>() == room, e.currentState != EnemyState.Idle));
        Program.Wait(3f);
        // After 3 s the camera rests on the room's centre at z -10.
        Assert.Equal(new Vector3(room.transform.position.x, room.transform.position.y, -10), CameraController.instance.transform.position);
        Transform wanderer = room.GetComponentInChildren<EnemyController>().transform;
        Program.Wait(2.1f);
        Vector3 from = wanderer.position;
        Program.Wait(0.1f);
        Assert.NotEqual(from.y, wanderer.position.y);
        // The minimap camera sits at height 5, 0.32 units per room index in x and z.
        Assert.Equal(new Vector3(room.X * 0.32f, 5, room.Y * 0.32f), Object.FindObjectsOfType<MinimapCamera>()[0].transform.position);
    }

    [Fact]
    public void PlayerMovesAttacksAndDashes()
    {
        Play();
        GameController.MoveSpeed = 8;
        Program.Run("hold up 1");
        // Holding up for 1 s at speed 8 must reach y 8.
        Assert.Equal(8f, PlayerAt.y, 3);
        Program.Run("mouse");
        Assert.True(Scenes.hitbox.activeSelf);
        Assert.Equal("slash", Scenes.sfx.played.Last().name);
        Program.Wait(0.3f);
        Assert.False(Scenes.hitbox.activeSelf);
        // A dash over 0.1 s must carry the player to x 1.6, twice the 0.8 that walking at speed 8
        // would give.
        Input.keysDown.Add(KeyCode.Space);
        Input.horizontal = 1;
        Program.Wait(0.1f);
        Input.horizontal = 0;
        Assert.Equal(0.4f + 0.4f * 3, PlayerAt.x, 3);
        Assert.Equal("dash", Scenes.sfx.played.Last().name);
    }

    [Fact]
    public void EnemiesFollowAttackAndDie()
    {
        Play();
        EnemyController enemy = Object.FindObjectsOfType<EnemyController>().First(e => e.transform.localPosition.x > -5);
        MovePlayer(enemy.transform.position + new Vector3(-3, 0));
        Assert.Equal(EnemyState.Follow, enemy.currentState);
        Assert.True(enemy.GetComponent<SpriteRenderer>().flipX);
        // Two seconds beside the enemy must cost the player health.
        Program.Wait(2f);
        Assert.True(GameController.Health < 8);
        // Luck 100 always crits, so one hit deals 1 × 1.5 and leaves 3 - 1.5 hp; the second hit
        // kills.
        GameController.Luck = 100;
        Program.Run("mouse");
        Assert.Equal(3f - 1.5f, enemy.hp);
        Program.Wait(0.2f);
        Program.Run("mouse");
        Assert.Equal(EnemyState.Die, enemy.currentState);
        // Dying turns off the collider and holds the Die state for a while; 0.5 s after the kill
        // the object is destroyed, which the null comparison detects.
        Assert.False(enemy.GetComponent<Collider2D>().enabled);
        Program.Wait(0.1f);
        Assert.Equal(EnemyState.Die, enemy.currentState);
        Program.Wait(0.4f);
        Assert.True(enemy == null);
    }

    [Fact]
    public void ChestOpensOnce()
    {
        Play();
        Chest chest = Object.FindObjectsOfType<Chest>()[0];
        MovePlayer(chest.transform.position + new Vector3(1, 0));
        Program.Run("mouse");
        SpriteRenderer[] sprites = chest.GetComponentsInChildren<SpriteRenderer>();
        Assert.Equal("opened chest", sprites[0].sprite.name);
        Assert.Contains(sprites[1].sprite, chest.itemSprites);
        string stats = GameController.instance.statsText.text;
        // A second attack must leave the stats unchanged, so the loot is given once.
        Program.Wait(0.3f);
        Program.Run("mouse");
        Assert.Equal(stats, GameController.instance.statsText.text);
    }

    [Fact]
    public void HazardCostsTwoHealth()
    {
        Play();
        // At start speed 6 this walks 3 units up and 4.2 right into a hazard, taking health from 8
        // to 6.
        Program.Run("hold up 0.5");
        Program.Run("hold right 0.7");
        Assert.Equal(6, GameController.Health);
    }

    [Fact]
    public void HealthHeartsAndDeath()
    {
        Play();
        GameController.DamagePlayer(2);
        Program.Wait(0.1f);
        Assert.Equal(new[] { "full", "1/2" }, Hearts());
        GameController.MaxHealth = 10;
        // With max health 10, 6 + 5 is capped at 10: two full hearts and a half.
        GameController.HealPlayer(5);
        Program.Wait(0.1f);
        Assert.Equal(new[] { "full", "full", "1/2" }, Hearts());
        GameController.HealPlayer(5);
        Assert.Equal(10, GameController.Health);
        // Health stops at 0, and the death trigger fires once despite the second hit; 1.1 s later
        // the menu is back.
        GameController.DamagePlayer(20);
        GameController.DamagePlayer(1);
        Assert.Equal(0, GameController.Health);
        Assert.Single(Scenes.player.GetComponent<Animator>().triggers);
        Program.Wait(1.1f);
        Assert.Equal("MainMenu", SceneManager.activeSceneName);
    }

    [Fact]
    public void SlimeBossFightOpensTheTrapdoor()
    {
        Play();
        SlimeBoss boss = Object.FindObjectsOfType<SlimeBoss>()[0];
        MovePlayer(boss.transform.position + new Vector3(-3, 0));
        Program.Wait(0.8f);
        // Within 0.8 s of entering, the boss room's doors are closed, and 0.8 s later the boss has
        // cost 2 health.
        Assert.All(boss.GetComponentInParent<Room>().GetComponentsInChildren<Door>(), d => Assert.True(d.GetComponent<Collider2D>().enabled));
        Program.Wait(0.8f);
        Assert.Equal(6, GameController.Health);
        // Attack 20 kills the boss in one hit, and the trapdoor then shows as opened.
        GameController.AttackDamage = 20;
        Program.Run("mouse");
        Program.Wait(0.5f);
        Assert.True(boss == null);
        Assert.Equal("opened trapdoor", Object.FindObjectsOfType<TransitionController>()[0].GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void TrapdoorLeadsToTheNextFloor()
    {
        Play();
        TransitionController trapdoor = Object.FindObjectsOfType<TransitionController>()[0];
        MovePlayer(trapdoor.transform.position);
        // Standing on the closed trapdoor keeps the floor at 0.
        Assert.Equal(0, GameController.instance.floorNumber);
        MovePlayer(trapdoor.transform.position + new Vector3(-5, 0));
        trapdoor.Open();
        Room oldStart = RoomController.instance.startRoom;
        MovePlayer(trapdoor.transform.position);
        // Once opened, stepping on moves to floor 1: the old start room is destroyed and the
        // player starts at the origin in the new start room.
        Assert.Equal(1, GameController.instance.floorNumber);
        Assert.True(oldStart == null);
        Assert.Equal(new Vector3(), PlayerAt);
        Assert.Equal(RoomController.instance.startRoom, CameraController.instance.currRoom);
        Assert.Equal("Start", Object.FindObjectsOfType<Crossfade>()[0].GetComponent<Animator>().triggers.Single());
        Assert.Equal("Floor 2", Object.FindObjectsOfType<TMPro.TextMeshProUGUI>()[0].text);
    }

    [Fact]
    public void Pause()
    {
        Play();
        Program.Run("key escape");
        // Escape pauses by time scale 0, so a held key moves nothing.
        Assert.Equal((0f, true, CursorLockMode.None), (Time.timeScale, Cursor.visible, Cursor.lockState));
        Assert.Equal(new[] { "Pause menu", "Resume" }, Panels());
        Program.Run("hold right 1");
        Assert.Equal(new Vector3(), PlayerAt);
        Program.Run("click Settings");
        Assert.Equal(new[] { "Pause menu", "Settings", "Audio tab" }, Panels());
        Program.Run("click HideSettings");
        Program.Run("key escape");
        // A second escape restores time, hides the cursor and closes every panel.
        Assert.Equal((1f, false), (Time.timeScale, Cursor.visible));
        Assert.Empty(Panels());
    }
}
