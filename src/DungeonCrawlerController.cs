/*
 * Builds a dungeon layout by sending several random walkers out from the origin and collecting
 * each distinct grid cell they reach. GenerateDungeon reads the counts from a
 * DungeonGenerationData asset, moves every crawler once per iteration and returns the shared
 * static list.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class DungeonCrawlerController : MonoBehaviour
{
    public static List<Vector2Int> positionsVisited = new List<Vector2Int>();

    private static readonly Dictionary<Direction, Vector2Int> directionMovementMap = new Dictionary<Direction, Vector2Int>
    {
        {Direction.up, Vector2Int.up},
        {Direction.left, Vector2Int.left},
        {Direction.down, Vector2Int.down},
        {Direction.right, Vector2Int.right}
    };

    
    public static List<Vector2Int> GenerateDungeon(DungeonGenerationData dungeonData){
        positionsVisited.Add(Vector2Int.zero);
        List<DungeonCrawler> crawlers = new List<DungeonCrawler>();

        for (int i = 0; i < dungeonData.numberOfCrawlers; i++)
        {
            crawlers.Add(new DungeonCrawler(Vector2Int.zero));
        }

        // Both bounds rise with the floor number, and the upper one is exclusive: min 5 and max 10
        // on floorNumber 2 give 7 to 11 iterations.
        int iterations = Random.Range(dungeonData.iterationMin + GameController.instance.floorNumber, dungeonData.iterationMax + GameController.instance.floorNumber);

        for (int i = 0; i < iterations; i++) {
            foreach (DungeonCrawler dungeonCrawler in crawlers)
            {
                Vector2Int newPos = dungeonCrawler.Move(directionMovementMap);
                if(!positionsVisited.Contains(newPos))
                    positionsVisited.Add(newPos);
            }
        }

        return positionsVisited;
    }
}
