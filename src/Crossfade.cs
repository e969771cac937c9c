/*
 * Plays the floor transition animation and keeps its label showing the current floor counted from
 * one, so floorNumber 0 displays Floor 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class Crossfade : MonoBehaviour
{

    public static Crossfade instance;
    public GameObject floorText; // Assign in Inspector
    private TextMeshProUGUI textMeshPro;
    private Animator animator;

    private void Awake() {
        // Only the first Crossfade becomes the static instance.
        if(instance == null)
            instance = this;

        textMeshPro = floorText.GetComponent<TextMeshProUGUI>();
        animator = GetComponent<Animator>();
    }

    void Update() {
        textMeshPro.text = "Floor " + (GameController.instance.floorNumber + 1).ToString();
    }

    public void StartFloor()
    {

        animator.SetTrigger("Start");
    }

    public void FadeOut()
    {
        animator.SetTrigger("Start");
    }
}
