using System.Collections.Generic;
using UnityEngine;

public class GridController : MonoBehaviour
{
    public float spacing = 2f;
    public List<Vector2> availablePoints = new List<Vector2>();

    /// <summary>
    /// Fills the room's floor points, one every spacing units inside its walls, then lets the
    /// room's spawner, if any, place its items on them.
    /// </summary>
    void Start()
    {
        Room room = GetComponent<Room>();
        for (float x = spacing - room.Width / 2f; x < room.Width / 2f; x += spacing)
        {
            for (float y = spacing - room.Height / 2f; y < room.Height / 2f; y += spacing)
            {
                availablePoints.Add(new Vector2(transform.position.x + x, transform.position.y + y));
            }
        }

        RoomSpawner spawner = GetComponent<RoomSpawner>();
        if (spawner != null)
            spawner.InitialiseEnemySpawning();
    }
}
