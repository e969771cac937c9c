using UnityEngine;

public class TransitionController : MonoBehaviour
{
    [SerializeField] SpriteRenderer spriteRenderer;
    [SerializeField] Sprite openedTrapdoor;

    bool isOpened;

    /// <summary>
    /// Swaps the sprite along with the flag, so the trapdoor only looks open once stepping on it
    /// will descend.
    /// </summary>
    public void Open()
    {
        isOpened = true;
        spriteRenderer.sprite = openedTrapdoor;
    }

    /// <summary>
    /// Fires only after Open(). The floor counter rises before the dungeon is cleared, then the
    /// player and camera go back to the origin.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player" && isOpened == true)
        {
            GameController.instance.floorNumber++;
            RoomController.instance.GetComponent<DungeonGenerator>().ClearDungeon(); 
            ResetPlayerPosition();
        }
    }

    public void ResetPlayerPosition()
    {
        //set the player's position to be the world origin
        GameController.player.transform.position = new Vector3(0, 0, 0);
        // reset camera
        CameraController.instance.transform.position = new Vector3(0, 0, -10);
        //if not null, get the startRoom from RoomController and tell it the player has entered this room (to make it respawn)
        if(RoomController.instance != null)
        {
            Room startRoom = RoomController.instance.startRoom;
            RoomController.instance.OnPlayerEnterRoom(startRoom);
        }
    }
}
