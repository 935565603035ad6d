/*
 * Holds shared game state behind a static Instance that other scripts call. It tracks a coin score
 * shown as "Score: n" and forwards it to ScoreManager. It also keeps a lives counter: reaching
 * zero freezes time and shows the lose popup, and LoseGame does the same at once whatever the
 * lives.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public TextMeshProUGUI scoreText; // Reference to the UI Text element for the score
    public GameObject losePopUp;
    public Guard guard;
    public ScoreManager scoreManager;
    /// <summary>
    /// Player.Start spends one life immediately, so play begins at 1 until the grace period in
    /// Player restores 2.
    /// </summary>
    public int lives = 2;

    private int score;

    void Awake()
    {
        // Ensure that there is only one instance of the GameManager
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // A second copy destroys its whole GameObject, not just this component.
            Destroy(gameObject);
        }
    }

    void Start()
    {
        UpdateUI();
    }

    public void AddScore(int points)
    {
        score += points;
        UpdateUI();
        scoreManager.IncreaseScore(points);
    }

    public void LoseLife()
    {
        lives--;

        // Only here and in LoseGame is time stopped; a count above zero just decrements and
        // continues.
        if (lives<=0)
        {
            Time.timeScale = 0f;
            losePopUp.SetActive(true);
        }
        
    }

    public void LoseGame()
    {
        Time.timeScale = 0f;
        losePopUp.SetActive(true);
    }

    void UpdateUI()
    {
        scoreText.text = "Score: " + score.ToString();
        
    }
}
