/*
 * Drives one enemy as a small state machine. Each frame Update first runs the behaviour for the
 * current state, then picks the state for the next frame from the player's distance, so a change
 * takes effect one frame later. Wander follows a heading that a coroutine redraws, Follow closes
 * in on the player, and Attack starts a swing that blocks movement until StopAttacking clears it.
 * Trigger hits lower hp through GameController.Strike, and Death fixes the state at Die.
 */
using System.Collections;
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    public EnemyState currentState;
    public float hp;
    public float range;
    public float speed;
    /// <summary>
    /// A swing starts inside attackRange, but StopAttacking lands it only within attackRange plus
    /// attackFinishRange, e.g. 1 + 0.5 = 1.5 units.
    /// </summary>
    public float attackRange;
    public float attackFinishRange;
    bool isAttacking;
    bool isDamaged;
    bool chooseDir;
    bool dead;
    
    Vector3 randomDir;
    public bool notInRoom;

    SpriteRenderer _spriteRenderer;
    Collider2D _collider;
    GameObject _player;
    Animator _animator;

    void Start()
    {
        _player = GameController.player; 
        _spriteRenderer = GetComponent<SpriteRenderer>();
        _animator = GetComponent<Animator>();
        _collider = GetComponent<Collider2D>();
    }

    void Update()
    {
        switch (currentState)
        {
            case (EnemyState.Idle):
                Idle();
                break;
            case (EnemyState.Wander):
                Wander();
                break;
            case (EnemyState.Follow):
                Follow();
                break;
            case (EnemyState.Attack):
                Attack();
                break;
            case (EnemyState.Die):
                break;
        }
        // While notInRoom is set the enemy is held in Idle, which does nothing, so it neither
        // moves nor turns.
        if (!notInRoom)
        {

            if (IsPlayerInRange(range) && currentState != EnemyState.Die) currentState = EnemyState.Follow;
            else if (!IsPlayerInRange(range) && currentState != EnemyState.Die) currentState = EnemyState.Wander;

            if (_player.transform.position.x < transform.position.x)
            {
                _spriteRenderer.flipX = true;
            }
            else
            {
                _spriteRenderer.flipX = false;
            }

            // Attack overrides Follow when close, but not Die. During a swing the state drops back to
            // Follow, which stands still until isAttacking clears.
            if (Vector3.Distance(transform.position, _player.transform.position) <= attackRange && !isAttacking && currentState != EnemyState.Die)
            {
                currentState = EnemyState.Attack;
            }

            // A lower y than the player, by more than 0.2, means the enemy stands in front, so it
            // is drawn over the player with sorting order 2.
            if (gameObject.transform.position.y < _player.transform.position.y - 0.2f)
            {
                _spriteRenderer.sortingOrder = 2;
            }
            else
            {
                _spriteRenderer.sortingOrder = 0;
            }
        } 
        else
        {
            currentState = EnemyState.Idle;
        }
    }

    bool IsPlayerInRange(float range)
    {
        return Vector3.Distance(transform.position, _player.transform.position) <= range;
    }
    /// <summary>
    /// chooseDir is set before the wait so that Wander, which runs every frame, starts only one
    /// coroutine at a time; the old heading is kept for 3 to 5 seconds.
    /// </summary>
    IEnumerator ChooseDirection()
    {
        chooseDir = true;
        yield return new WaitForSeconds(Random.Range(3f, 5f));
        // Integer Random.Range excludes its maximum, so the angle is a whole degree from 0 to 359,
        // used as a rotation about the z axis.
        randomDir = new Vector3(0f, 0f, Random.Range(0, 360));
        chooseDir = false;
    }

    void Idle()
    {
        
    }
    void Wander()
    {
        if (!chooseDir)
            StartCoroutine(ChooseDirection());
        // Rotating transform.right by that z angle gives the heading in the 2D plane; speed is in
        // units per second.
        transform.position += Quaternion.Euler(randomDir) * transform.right * speed * Time.deltaTime; // move

        if (IsPlayerInRange(range)) currentState = EnemyState.Follow; // follow
    }

    void Follow()
    {
        // The enemy stands still while a swing or a hit reaction is running.
        if(!isAttacking && !isDamaged)
            transform.position = Vector2.MoveTowards(transform.position, _player.transform.position, speed * Time.deltaTime);
    }

    void Attack()
    {
        if(!isAttacking && !isDamaged)
        {
            _animator.SetBool("Attack", true);
            isAttacking = true;
        }
    }

    /// <summary>
    /// Finishes a swing: the player takes 1 damage only if still within the finish distance, and
    /// the flags are cleared so a new swing can start.
    /// </summary>
    void StopAttacking()
    {
        if (Vector3.Distance(transform.position, _player.transform.position) <= attackRange + attackFinishRange)
            GameController.DamagePlayer(1);
        _animator.SetBool("Attack", false);
        isAttacking = false;
    }

    /// <summary>
    /// Each hit subtracts Strike's result, so hp 2 hit for a critical 1.5 leaves 0.5, and the next
    /// hit kills.
    /// </summary>
    public void Damaged()
    {
        hp -= GameController.Strike();
        if(hp <= 0)
        {
            Death();
        }
        _animator.SetBool("Damage", true);
        isDamaged = true;
    }

    public void EndDamage()
    {
        isDamaged = false;
        _animator.SetBool("Damage", false);
    }

    public void Death()
    {
        currentState = EnemyState.Die;
        _animator.SetTrigger("Death");
        // Turning the collider off stops any further trigger hits after death.
        _collider.enabled = false;
    }

    public void Destroy()
    {
        // Removes the whole enemy object, not just this component.
        Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Attack")
        {
            Damaged();
        }
    }
}
