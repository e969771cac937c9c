/*
 * A walker on the room grid that steps in one random direction per Move call and keeps its running
 * position.
 */
using System.Collections.Generic;
using Random = UnityEngine.Random;
using UnityEngine;

public class DungeonCrawler : MonoBehaviour
{
    public Vector2Int Position { get; set; }

    public DungeonCrawler(Vector2Int startPos){
        Position = startPos;
    }

    public Vector2Int Move(Dictionary<Direction, Vector2Int> directionMovementMap){
        // The random index is cast to Direction to pick a step.
        Direction toMove = (Direction)Random.Range(0, directionMovementMap.Count);
        Position += directionMovementMap[toMove];

        return Position;
    }
}
