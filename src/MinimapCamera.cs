/*
 * Glides the minimap camera toward the current room, mapping the room's grid X and Y to world X
 * and Z at 0.32 units each, at height 5.
 */
using UnityEngine;

public class MinimapCamera : MonoBehaviour
{

    private Transform m_Camera;
    private Vector3 m_position;
    private float m_movSpeed = 2f;

    void Start()
    {
        m_Camera = GetComponent<Transform>();
    }

    void Update()
    {
        if (CameraController.instance.currRoom != null)
        {
            m_position = new Vector3(CameraController.instance.currRoom.X * 0.32f, 5.0f, CameraController.instance.currRoom.Y * 0.32f);
            // MoveTowards moves at most 2 units per second and never overshoots.
            m_Camera.position = Vector3.MoveTowards(m_Camera.position, m_position, Time.deltaTime * m_movSpeed);
        }
    }

}
