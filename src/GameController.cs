/*
 * Keeps the player's stats as statics, so any script can read or change them without a reference,
 * and resets them in Awake whenever a scene with this component loads. Strike rolls the damage of
 * one player hit, DamagePlayer and HealPlayer keep health between 0 and MaxHealth, and Update
 * writes the four stats to a text field every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public static GameObject player;
    public static GameController instance;
    static Animator playerAnimator;

    public int floorNumber;
    public Text statsText;

    static int health = 8;
    public static int Health
    {
        get { return health; }
        set { health = value; }
    }
    static int maxHealth = 8;
    public static int MaxHealth
    {
        get { return maxHealth; }
        set { maxHealth = value; }
    }
    static float moveSpeed = 6f;
    public static float MoveSpeed
    {
        get { return moveSpeed; }
        set { moveSpeed = value; }
    }
    static float attackDamage = 1f;
    public static float AttackDamage
    {
        get { return attackDamage; }
        set { attackDamage = value; }
    }
    static float criticDamage = 1.5f;
    public static float CriticDamage
    {
        get { return criticDamage; }
        set { criticDamage = value; }
    }
    static int luck = 1;
    public static int Luck
    {
        get { return luck; }
        set { luck = value; }
    }

    public static bool fullStats = false;

    /// <summary>
    /// Static fields outlive scene loads, so they are set back to their starting values here; the
    /// player is found by tag and must exist in the scene.
    /// </summary>
    private void Awake()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Confined;
        health = 8;
        maxHealth = 8;
        moveSpeed = 6f;
        attackDamage = 1f;
        criticDamage = 1.5f;
        luck = 1;
        player = GameObject.FindGameObjectWithTag("Player");
        playerAnimator = player.GetComponent<Animator>();
        // Only the first controller becomes instance; later ones still reset the statics.
        if (instance == null)
        {
            instance = this;
        }
    }

    private void Update()
    {
        if(fullStats)
            statsText.text = "Spd: " + moveSpeed.ToString() + "\nDmg: " + attackDamage.ToString() + "\nCrt: " + criticDamage.ToString() + "\nLck: " + luck.ToString() + "\n";
        else
            statsText.text = moveSpeed.ToString() + "\n" +
                             attackDamage.ToString() + "\n" +
                             criticDamage.ToString() + "\n" +
                             luck.ToString() + "\n";
    }

    public static float Strike()
    {
        // Integer Random.Range gives 0 to 100, which is 101 values, so luck 1 crits on 0 or 1,
        // about 2%; the default stats then deal 1 × 1.5 = 1.5.
        if(Random.Range(0, 101) <= luck)
        {
            return attackDamage * criticDamage;
        }
        return attackDamage;
    }

    public static void DamagePlayer(int damage)
    {
        // Once health is 0, further damage is ignored, so the death trigger fires only once.
        if (health > 0)
        {
            health -= damage;
            if (health <= 0)
            {
                health = 0;
                KillPlayer();
            }
        }
    }

    public static void HealPlayer(int healAmount)
    {
        // With health 7, heal 3 and MaxHealth 8, the result is 8.
        health = Mathf.Min(MaxHealth, health + healAmount);
    }

    static void KillPlayer()
    {
        playerAnimator.SetTrigger("Death");
    }

    public static void EndGame()
    {
        SceneManager.LoadSceneAsync("MainMenu");
    }
}
