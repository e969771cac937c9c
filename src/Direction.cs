/// <summary>
/// In the order of DungeonCrawlerController's movement map, so a random index 0 to 3 is a key.
/// </summary>
public enum Direction
{
    up,
    left,
    down,
    right
};
