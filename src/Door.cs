/*
 * Marks which side of a room a door sits on.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    public enum DoorType
    {
        left,
        right,
        top,
        bottom
    }

    public DoorType doorType;

}
