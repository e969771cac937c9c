/*
 * Builds each floor. GenerateFloor clears the crawler's shared visited positions, gets the room
 * positions and queues one room per position with RoomController, which creates them on its next
 * Update. ClearDungeon destroys the old rooms first, then generates the floor and starts the
 * crossfade.
 */
using System.Collections.Generic;
using UnityEngine;

public class DungeonGenerator : MonoBehaviour
{
    public DungeonGenerationData dungeonGenerationData;

    void Start()
    {
        GenerateFloor();
    }

    /// <summary>
    /// Removes the old floor's rooms and builds the next one.
    /// </summary>
    public void ClearDungeon()
    {
        foreach (Room room in RoomController.instance.loadedRooms)
        {
            Destroy(room.gameObject);
        }
        RoomController.instance.loadedRooms.Clear();

        GenerateFloor();
        Crossfade.instance.StartFloor();
    }

    /// <summary>
    /// "Start" at the origin, "End" at the visited position farthest from it, "Empty" elsewhere.
    /// </summary>
    void GenerateFloor()
    {
        DungeonCrawlerController.positionsVisited.Clear();
        List<Vector2Int> dungeonRooms = DungeonCrawlerController.GenerateDungeon(dungeonGenerationData);

        Vector2Int end = Vector2Int.zero;
        foreach (Vector2Int roomLocation in dungeonRooms)
        {
            // Compares squared distances, and ties keep the first: with (2,0) and (0,-2) both at
            // 4, (2,0) wins. If no position beats the origin, "End" is queued at (0,0) along with
            // "Start".
            if (roomLocation.x * roomLocation.x + roomLocation.y * roomLocation.y > end.x * end.x + end.y * end.y)
                end = roomLocation;
        }

        RoomController.instance.LoadRoom("Start", 0, 0);
        foreach (Vector2Int roomLocation in dungeonRooms)
        {
            if (roomLocation != Vector2Int.zero && roomLocation != end)
                RoomController.instance.LoadRoom("Empty", roomLocation.x, roomLocation.y);
        }
        RoomController.instance.LoadRoom("End", end.x, end.y);
    }
}
