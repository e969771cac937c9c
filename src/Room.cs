using UnityEngine;

public class Room : MonoBehaviour
{
    public int Width;
    public int Height;
    public int X;
    public int Y;

    /// <summary>
    /// A shut door blocks the way with its collider.
    /// </summary>
    public void CloseDoors()
    {
        foreach (Door door in GetComponentsInChildren<Door>())
        {
            door.GetComponent<Collider2D>().enabled = true;
        }
    }

    /// <summary>
    /// The room's trigger covers the whole room.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            RoomController.instance.OnPlayerEnterRoom(this);
        }
    }
}
