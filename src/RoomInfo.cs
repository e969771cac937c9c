/*
 * Plain data holder for a room's name and grid coordinates.
 */
using UnityEngine;

public class RoomInfo
{
    public string name;
    public int X;

    public int Y;
}
