/*
 * Draws the player's health as hearts of four quarters each, reading health and maximum from
 * GameController every frame. The maximum is rounded up to whole hearts to decide how many are
 * shown, and each heart's sprite follows how many of its quarters are missing.
 */
using UnityEngine.UI;
using UnityEngine;

public class Health : MonoBehaviour
{
    private int health;
    private int maxHealth;

    public int numOfHearts;

    public Image[] hearts;
    public Sprite fullHeart;
    public Sprite heart3;
    public Sprite heart2;
    public Sprite heart1;
    public Sprite emptyHeart;
    void Update()
    {
        health = GameController.Health;
        maxHealth = GameController.MaxHealth;

        // Rounds up: a maximum of 8 gives 2 hearts, and 10 gives 3.
        numOfHearts = maxHealth / 4;

        if (maxHealth % 4 != 0)
            numOfHearts++;

        if (health > maxHealth)
            health = maxHealth;

        // Hearts past numOfHearts are hidden but still get a sprite.
        for (int i = 0; i < hearts.Length; i++)
        {
            if (i < numOfHearts)
                hearts[i].enabled = true;
            else
                hearts[i].enabled = false;

            // With health 6, heart 0 misses -2 quarters (full) and heart 1 misses 2 (half).
            int missingQuarters = (i + 1) * 4 - health;

            if (missingQuarters <= 0)
            {
                hearts[i].sprite = fullHeart;
                continue;
            }
            switch (missingQuarters)
            {
                case 1:
                    hearts[i].sprite = heart3;
                    break;
                case 2:
                    hearts[i].sprite = heart2;
                    break;
                case 3:
                    hearts[i].sprite = heart1;
                    break;
                // Four or more missing quarters means the heart is empty.
                default:
                    hearts[i].sprite = emptyHeart;
                    break;
            }
        }
    }
}
