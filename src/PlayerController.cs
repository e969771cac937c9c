using System.Collections;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public GameObject attackHitbox;
    public float attackTime = 0.2f;
    public float dashSpeed = 3f;
    public float dashTime = 0.2f;
    bool isDashing;

    Rigidbody2D rb;
    BasementAudioManager audioManager;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        audioManager = GameObject.FindGameObjectWithTag("Audio").GetComponent<BasementAudioManager>();
        attackHitbox.SetActive(false);
    }

    /// <summary>
    /// Moves by the axes at MoveSpeed, times dashSpeed during a dash.
    /// </summary>
    void Update()
    {
        Vector2 input = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical")).normalized;
        rb.velocity = input * GameController.MoveSpeed * (isDashing ? dashSpeed : 1f);

        if (Input.GetMouseButtonDown(0) && !attackHitbox.activeSelf)
            StartCoroutine(Attack());

        if (Input.GetKeyDown(KeyCode.Space) && !isDashing)
            StartCoroutine(Dash());
    }

    /// <summary>
    /// The hitbox tagged "Attack" shows for attackTime; chests, enemies and the boss react to it.
    /// </summary>
    IEnumerator Attack()
    {
        attackHitbox.SetActive(true);
        audioManager.PlaySFX(audioManager.slash);
        yield return new WaitForSeconds(attackTime);
        attackHitbox.SetActive(false);
    }

    IEnumerator Dash()
    {
        isDashing = true;
        audioManager.PlaySFX(audioManager.dash);
        yield return new WaitForSeconds(dashTime);
        isDashing = false;
    }

    /// <summary>
    /// Called by the death clip's event when it ends.
    /// </summary>
    void EndGame()
    {
        GameController.EndGame();
    }
}
