/*
 * Tests single rules apart from the jobs: Strike's crit by luck, how many positions
 * GenerateDungeon makes per floor, and what chest loot cases do to the stats. Tests needing a
 * scene call JobTests.Play first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests
{
    [Fact]
    public void StrikeCritsByLuck()
    {
        GameController.AttackDamage = 2;
        GameController.CriticDamage = 1.5f;
        GameController.Luck = 100;
        // Luck 100 must always crit (2 × 1.5 = 3) and luck -1 never.
        Assert.Equal(3f, GameController.Strike());
        GameController.Luck = -1;
        Assert.Equal(2f, GameController.Strike());
    }

    [Fact]
    public void GenerateDungeonShiftsIterationsByFloorAndKeepsPositionsUnique()
    {
        JobTests.Play();
        DungeonGenerationData data = ScriptableObject.CreateInstance<DungeonGenerationData>();
        data.numberOfCrawlers = 3;
        // positionsVisited still holds the floor Play built, so it is cleared before each call.
        DungeonCrawlerController.positionsVisited.Clear();
        Assert.Single(DungeonCrawlerController.GenerateDungeon(data));
        DungeonCrawlerController.positionsVisited.Clear();
        GameController.instance.floorNumber = 4;
        var positions = DungeonCrawlerController.GenerateDungeon(data);
        Assert.InRange(positions.Count, 2, 13);
        Assert.Equal(positions.Count, positions.Distinct().Count());
    }

    // Opens a fresh chest on a seed that rolls the wanted loot index.
    static Chest OpenWith(int lootIndex, int sprites)
    {
        // A copy at the origin with no parent gives a fresh, unopened chest on each call.
        Chest chest = Object.Instantiate(Object.FindObjectsOfType<Chest>()[0], new Vector3(), Quaternion.identity, null);
        chest.itemSprites = Enumerable.Range(0, sprites).Select(i => new Sprite { name = "item " + i }).ToArray();
        // Tries seeds from 1 up until the first Range(0, sprites) equals lootIndex, then reseeds
        // so the chest's first roll repeats it; lootIndex must lie in 0..sprites-1 or the loop
        // never ends.
        int seed = 0;
        do
            Random.InitState(++seed);
        while (Random.Range(0, sprites) != lootIndex);
        Random.InitState(seed);
        chest.OnPlayerAttack();
        return chest;
    }

    [Fact]
    public void ChestLootCasesAndLuckCap()
    {
        JobTests.Play();
        GameController.Luck = 95;
        OpenWith(3, 10);
        Assert.Equal(100, GameController.Luck);
        // Health 8 - 3 = 5; loot 0 then lifts max health to 10 and health to 7.
        GameController.DamagePlayer(3);
        OpenWith(0, 10);
        Assert.Equal((10, 7), (GameController.MaxHealth, GameController.Health));
        var stats = (GameController.MoveSpeed, GameController.AttackDamage, GameController.CriticDamage, GameController.Luck, GameController.MaxHealth);
        // Index 10 of 11 changes no stat but still shows "item 10".
        Chest chest = OpenWith(10, 11);
        Assert.Equal(stats, (GameController.MoveSpeed, GameController.AttackDamage, GameController.CriticDamage, GameController.Luck, GameController.MaxHealth));
        Assert.Equal("item 10", chest.GetComponentsInChildren<SpriteRenderer>()[1].sprite.name);
    }
}
