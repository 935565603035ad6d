/*
 * Handles the start menu: loading the main game scene, showing and hiding the settings popup, and
 * toggling music. Each toggle writes the new state to the "isMusicOn" PlayerPrefs key, which the
 * main game scene reads when it loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonScriptStartScene : MonoBehaviour
{
    public GameObject settingPopup;
    public AudioSource backgroundMusic;
    public bool isMusicOn = true;
    public Image onOffMusicIMG;
    public Sprite onIMG;
    public Sprite offIMG;
    public void Start()
    {
        // The stored state is reset to on every time the menu loads, matching the field's default
        // of true. An earlier off choice is therefore lost unless it is toggled again here.
        PlayerPrefs.SetInt("isMusicOn", 1);
    }
    public void ChangeToMainGame()
    {
        SceneManager.LoadScene("MainGameScene");
    }

    public void openSetting()
    {
        settingPopup.SetActive(true);
    }
    public void closeSetting()
    {
        settingPopup.SetActive(false);
    }

   
    public void ToggleMusic()
    {
        if (isMusicOn)
        {
            backgroundMusic.Pause();
            isMusicOn = false;
            PlayerPrefs.SetInt("isMusicOn", 0);
            onOffMusicIMG.sprite = offIMG;
        }
        else
        {
            backgroundMusic.Play();
            isMusicOn = true;
            PlayerPrefs.SetInt("isMusicOn", 1);
            onOffMusicIMG.sprite = onIMG;
        }
    }
}
