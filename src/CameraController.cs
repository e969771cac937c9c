using UnityEngine;

public class CameraController : MonoBehaviour
{
    public static CameraController instance;
    public Room currRoom;
    public float moveSpeedWhenRoomChange;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Moves toward the current room's centre, keeping the camera's depth.
    /// </summary>
    void Update()
    {
        if (currRoom == null)
            return;

        Vector3 target = currRoom.transform.position;
        target.z = transform.position.z;
        transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * moveSpeedWhenRoomChange);
    }
}
