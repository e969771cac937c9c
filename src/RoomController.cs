/*
 * Turns queued room requests into room objects and tracks the player's room. LoadRoom only queues.
 * Update, on a frame with a non-empty queue, creates every queued room as a child of this object,
 * then checks the doors of all loaded rooms and destroys each door whose neighbouring grid cell
 * holds no room. OnPlayerEnterRoom, called from a room's trigger, points the camera at the room
 * and marks which enemies are outside it.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomController : MonoBehaviour
{
    public static RoomController instance;

    public GameObject[] roomPrefabs;
    public Room startRoom;
    public List<Room> loadedRooms = new List<Room>();
    Queue<RoomInfo> loadRoomQueue = new Queue<RoomInfo>();

    void Awake()
    {
        instance = this;
    }

    public void LoadRoom(string name, int x, int y)
    {
        RoomInfo newRoomData = new RoomInfo();
        newRoomData.name = name;
        newRoomData.X = x;
        newRoomData.Y = y;

        loadRoomQueue.Enqueue(newRoomData);
    }

    /// <summary>
    /// Turns the queue into rooms from the named prefabs, a room's size apart. Once the floor is
    /// complete, doors with no neighbouring room are removed.
    /// </summary>
    void Update()
    {
        if (loadRoomQueue.Count == 0)
            return;

        while (loadRoomQueue.Count > 0)
        {
            RoomInfo info = loadRoomQueue.Dequeue();
            GameObject prefab = System.Array.Find(roomPrefabs, p => p.name == info.name);
            Room size = prefab.GetComponent<Room>();
            // The position is the grid position times the prefab's size: (2,-1) with 20 by 12
            // rooms lands at (40,-12).
            Room room = Instantiate(prefab, new Vector3(info.X * size.Width, info.Y * size.Height, 0), Quaternion.identity, transform).GetComponent<Room>();
            room.X = info.X;
            room.Y = info.Y;
            if (info.name == "Start")
                startRoom = room;
            loadedRooms.Add(room);
        }

        foreach (Room room in loadedRooms)
        {
            foreach (Door door in room.GetComponentsInChildren<Door>())
            {
                // A right door looks at X+1, left at X-1, top at Y+1 and bottom at Y-1.
                if (!DoesRoomExist(room.X + (door.doorType == Door.DoorType.right ? 1 : door.doorType == Door.DoorType.left ? -1 : 0),
                                   room.Y + (door.doorType == Door.DoorType.top ? 1 : door.doorType == Door.DoorType.bottom ? -1 : 0)))
                    Destroy(door.gameObject);
            }
        }
    }

    bool DoesRoomExist(int x, int y)
    {
        return loadedRooms.Exists(room => room.X == x && room.Y == y);
    }

    /// <summary>
    /// The room becomes the camera's current room; only its enemies act.
    /// </summary>
    public void OnPlayerEnterRoom(Room room)
    {
        CameraController.instance.currRoom = room;

        // Only enemies under this object, such as those inside its rooms, are reached.
        foreach (EnemyController enemy in GetComponentsInChildren<EnemyController>())
        {
            enemy.notInRoom = enemy.GetComponentInParent<Room>() != room;
        }
    }
}
