/*
 * Drives the start menu: play, quit, a settings panel with a sound toggle, background choice and a
 * store link. Sound is a PlayerPrefs float "Sound" stored as 1 or 0 and read as on when above 0.5.
 * The chosen background is the "BCK" int that the game scene also uses. Each change writes the
 * preference first and then refreshes the sprites loaded from Resources.
 */
using GoogleMobileAds.Api;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartSceneScript : MonoBehaviour {

    public GameObject settingsPanel;
    public Image soundImage;

    public List<Image> checkImages;

	void Start () {
        SetSoundButtons();
        SetChoosedBack();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Exit ()
    {
        Application.Quit();
    }
    public void ShowSettingsPanel ()
    {
        SetSoundButtons();
        settingsPanel.SetActive(true);
    }
    public void SetSoundButtons ()
    {
        // A missing key counts as on and is written as 1, so later reads in ChangeSoundState find
        // a value.
        if (PlayerPrefs.HasKey("Sound"))
        {
            if (PlayerPrefs.GetFloat("Sound") > 0.5f)
            {
                soundImage.sprite = Resources.Load<Sprite>("new_art/GUI/b_sound");
            }
            else
            {
                soundImage.sprite = Resources.Load<Sprite>("new_art/GUI/b_sound_off");
            }
            
            
        }
        else
        {
            soundImage.sprite = Resources.Load<Sprite>("new_art/GUI/b_sound");
            PlayerPrefs.SetFloat("Sound", 1);
            
        }
    }

    public void ChangeSoundState ()
    {
        if (PlayerPrefs.GetFloat("Sound") > 0.5f)
        {
            PlayerPrefs.SetFloat("Sound", 0);
        }
        else
        {
            PlayerPrefs.SetFloat("Sound", 1);
        }

        SetSoundButtons();
        
    }

    public void Play ()
    {
        // Build index 1; MainController.ToMainMenu returns here with index 0.
        SceneManager.LoadScene(1);
    }
    public void SetChoosedBack ()
    {
        // With no "BCK" key the first check image shows as selected.
        int choosedBack = 0;
        if (!PlayerPrefs.HasKey("BCK"))
        {
            choosedBack = 0;
        }
        else
        {
            choosedBack = PlayerPrefs.GetInt("BCK");

        }

        // Only the image whose index equals the stored choice gets ok_on; if the choice is past
        // the end of the list, none does.
        for (int x =0;x< checkImages.Count; x++)
        {
            if (x==choosedBack)
            {
                checkImages[x].sprite = Resources.Load<Sprite>("new_art/03_screen_backs/ok_on");
            }
            else
            {
                checkImages[x].sprite = Resources.Load<Sprite>("new_art/03_screen_backs/ok_field");
            }
        }
    }

    public void ChooseBack (int backIndex)
    {
        PlayerPrefs.SetInt("BCK", backIndex);
        SetChoosedBack();
    }
    public void ToGP ()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample.Studio");
    }

}
