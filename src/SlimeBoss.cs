/*
 * Drives a slime boss that stays idle until the camera's current room is its own, then closes the
 * doors and repeatedly jumps toward where the player stood. A jump is a chain: StartJump records
 * the target and sets the Jump animator flag, Jump launches the body, and FinishJump stops it and
 * schedules EnableJump after the cooldown. Destroy removes the boss and opens the room's
 * transition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlimeBoss : MonoBehaviour
{ 

    Room room;
    TransitionController transitionController;
    Rigidbody2D rb;
    Transform transform;
    Vector3 playerDirection;
    Animator animator;

    bool isJumping;
    bool isDamaged;
    bool bossActive;

    public float hp = 20f;
    public float jumpForce = 30f;
    public float jumpCooldown = 5f;
    public float jumpHeight = 2f;
    bool canJump = true;

    /// <summary>
    /// Static, so every instance shares one player transform, reassigned in each Start.
    /// </summary>
    static Transform playerTransform;
    SpriteRenderer spriteRenderer;

    void Start()
    {
        playerTransform = GameController.player.transform;

        transform = GetComponentInParent<Transform>();
        animator = GetComponentInParent<Animator>();

        room = GetComponentInParent<Room>();
        transitionController = room.GetComponentInChildren<TransitionController>();

        rb = GetComponent<Rigidbody2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void Update()
    {

        if(bossActive)
        {
            if(!isJumping && canJump && bossActive)
            {
                StartJump();
            }

            if(playerTransform.position.x < transform.position.x)
            {
                spriteRenderer.flipX = true;
            }
            else
            {
                spriteRenderer.flipX = false;
            }

            // Draws the boss above the player when it is more than 0.2 units lower: boss y 1.0 and
            // player y 1.5 gives 1.0 < 1.3, so order 2.
            if(gameObject.transform.position.y < playerTransform.position.y - 0.2f)
            {
                spriteRenderer.sortingOrder = 2;
            }
            else
            {
                spriteRenderer.sortingOrder = 0;
            }
        }
        else
        {
            if(room == CameraController.instance.currRoom)
            {
                StartCoroutine(BossActive());
            }
        }

    }

    /// <summary>
    /// Closes the doors 0.4 s after the room becomes current and enables the boss another 0.4 s
    /// later.
    /// </summary>
    private IEnumerator BossActive()
    {
        yield return new WaitForSeconds(0.4f);
        room.CloseDoors();
        yield return new WaitForSeconds(0.4f);
        bossActive = true;
    }

    private void StartJump()
    {
        playerDirection = playerTransform.position;
        canJump = false;
        animator.SetBool("Jump", true);
    }

    private void Jump()
    {
        isJumping = true;

        // Aims at the position captured in StartJump, not the live one; a target 3 right and 4 up
        // gives (0.6, 0.8) times jumpForce 30, so (18, 24).
        Vector2 jumpDirection = (playerDirection - transform.position).normalized;
        rb.velocity = jumpDirection * jumpForce;
    }

    private void FinishJump()
    {
        isJumping = false;
        rb.velocity = Vector2.zero;
        animator.SetBool("Jump", false);

        // EnableJump is invoked by name, so renaming that method stops further jumps.
        Invoke("EnableJump", jumpCooldown);
    }

    private void EnableJump()
    {
        canJump = true;
    }

    private void Damaged()
    {
        // Hits are ignored mid-jump and until FinishDamage clears isDamaged.
        if(!isJumping && !isDamaged)
        {
            animator.SetBool("Damaged", true);
            isDamaged = true;

            hp -= GameController.Strike();

            if (hp <= 0)
            {
                Death();
            }
        }
    }

    private void FinishDamage()
    {
        animator.SetBool("Damaged", false);
        isDamaged = false;
    }

    private void Death()
    {
        animator.SetTrigger("Death");
    }

    private void Destroy()
    {
        Destroy(gameObject);
        transitionController.Open();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Attack")
        {
            Damaged();
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            GameController.DamagePlayer(2);
        }
    }

}
