/*
 * Runs the main game scene's buttons: pausing freezes time and shows the pause popup, resuming
 * brings time back unless the lose popup is showing, and another button returns to the start menu.
 * The music on/off state is read once at Start from the "isMusicOn" PlayerPrefs key, which the
 * start scene writes. After that it is toggled only within this scene and not saved.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonScriptMainGame : MonoBehaviour
{
    public GameObject PausePopup;
    // Music:
    public AudioSource backgroundMusic;
    public bool isMusicOn = false;
    public Image onOffMusicIMG;
    public Sprite onIMG;
    public Sprite offIMG;
    public void Start()
    {
        // A missing key reads as 0, so music starts paused. Any value other than 0 or 1 leaves the
        // inspector's state and icon untouched.
        int musicState = PlayerPrefs.GetInt("isMusicOn");
        if (musicState == 0)
        {
            backgroundMusic.Pause();
            isMusicOn = false;
            onOffMusicIMG.sprite = offIMG;
        }
        else if (musicState == 1)
        {
            backgroundMusic.Play();
            isMusicOn = true;
            onOffMusicIMG.sprite = onIMG;
        }

    }
    public void ChangeToStart()
    {
        SceneManager.LoadScene("StartMenuScene");
    }

    public void openPause()
    {
        PausePopup.SetActive(true);
        Time.timeScale = 0f;
    }
    public void closePause()
    {
        PausePopup.SetActive(false);
        // If the player has already lost, time stays frozen, so closing the pause popup cannot
        // resume a finished run.
        Time.timeScale = GameManager.Instance.losePopUp.activeSelf ? 0f : 1f;
    }

    /// <summary>
    /// This changes only this scene's playback and icon. PlayerPrefs is not written here, so the
    /// choice is not carried to the next load.
    /// </summary>
    public void ToggleMusic()
    {
        if (isMusicOn)
        {
            backgroundMusic.Pause();
            isMusicOn = false;
            onOffMusicIMG.sprite = offIMG;
        }
        else
        {
            backgroundMusic.Play();
            isMusicOn = true;
            onOffMusicIMG.sprite = onIMG;
        }
    }
}
