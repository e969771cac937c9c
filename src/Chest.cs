/*
 * Chest that opens once when hit by an object tagged Attack, picks a random loot index, adds that
 * index's stat bonuses to GameController and shows the matching item sprite. OnTriggerEnter2D
 * calls OnPlayerAttack, which switches to the opened sprite and then passes the same index to
 * UpdatePlayerStats and UpdateChestSprite, so the bonus and the displayed item always match.
 */
using System;
using Random = UnityEngine.Random;
using UnityEngine;

public class Chest : MonoBehaviour
{
    [SerializeField] private Sprite chestOpenedSprite;
    [SerializeField] private SpriteRenderer spriteRenderer;
    [SerializeField] private SpriteRenderer itemSprite;
    public Sprite[] itemSprites;
    /// <summary>
    /// Set on the first attack, so later hits give no further loot.
    /// </summary>
    private bool isOpen = false;

    public void OnPlayerAttack()
    {
        if (!isOpen)
        {
            isOpen = true;

            spriteRenderer.sprite = chestOpenedSprite;

            // Integer Random.Range excludes its upper bound, so with 10 sprites the index is 0 to
            // 9.
            int lootIndex = Random.Range(0, itemSprites.Length);

            UpdatePlayerStats(lootIndex);
            UpdateChestSprite(lootIndex);
        }
    }

    /// <summary>
    /// Only indices 0 to 9 grant bonuses, and any higher index falls to the default case and
    /// changes nothing. Luck is clamped to 100 after every case, so 95 plus 25 becomes 100.
    /// </summary>
    void UpdatePlayerStats(int lootIndex)
    {
        switch (lootIndex)
        {
            case 0:
                GameController.MaxHealth += 2;
                GameController.HealPlayer(2);
                break;
            case 1:
                GameController.MoveSpeed ++;
                GameController.Luck += 10;
                break;
            case 2:
                GameController.AttackDamage ++;
                break;
            case 3:
                GameController.Luck += 25;
                break;
            case 4:
                GameController.AttackDamage += 0.5f;
                GameController.CriticDamage += 0.25f;
                break;
            case 5:
                GameController.CriticDamage += 0.25f;
                GameController.Luck += 10;
                break;
            case 6:
                GameController.CriticDamage += 0.5f;
                break;
            case 7:
                GameController.MoveSpeed ++;
                GameController.MaxHealth ++;
                GameController.HealPlayer(1);
                break;
            case 8:
                GameController.Luck += 10;
                GameController.AttackDamage += 0.5f;
                break;
            case 9:
                GameController.MoveSpeed += 2;
                break;
            default:
                break;
        }

        if (GameController.Luck > 100)
            GameController.Luck = 100;
    }

    void UpdateChestSprite(int lootIndex)
    {

        if (lootIndex >= 0 && lootIndex < itemSprites.Length)
        {
            itemSprite.sprite = itemSprites[lootIndex];
        }
        else
        {
            Debug.LogWarning("Loot index out of range!");
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Attack")
            OnPlayerAttack();
    }
}
