/*
 * Keeps a second coin count, fed by GameManager.AddScore, and shows it. At 30 or more the text is
 * fixed at "Score: 30", the win-condition label is hidden and the win panel shown; this is checked
 * again on every increase.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class ScoreManager : MonoBehaviour
{
    public TextMeshProUGUI scoreText;
    public GameObject winConditionLabel;
    public GameObject youwinTable;

    private int score;

    void Start()
    {
        UpdateScoreText();
    }

    public void IncreaseScore(int amount)
    {
        score += amount;
        UpdateScoreText();
    }

    void UpdateScoreText()
    {
        // Check win condition
        if (score >= 30)
        {
            // The displayed score is capped at 30 even if more coins arrive.
            scoreText.text = "Score: 30";

            // Hide the winConditionLabel
            winConditionLabel.SetActive(false);

            // Show the youwinTable
            youwinTable.SetActive(true);
        }
        else
        {
            scoreText.text = "Score: " + score.ToString();
        }
    }
}
