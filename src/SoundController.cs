/*
 * Plays background music and button clicks, controlled by the SoundOn flag saved in PlayerPrefs.
 * Awake attaches the click sound to every child Button, including inactive ones, and connects the
 * toggle to OnSound. The toggle is a mute switch: isOn true means sound is off.
 */
using UnityEngine;
using UnityEngine.UI;


public class SoundController : MonoSingleton<SoundController> {
	
    public AudioClip touchSound;
    public AudioClip backGroundSound;
    public AudioClip magicSound;
	public AudioSource audioSource;

    private int soundOn;
    public Toggle soundToggle;

	void Awake () {

        Button[] btnObjects = GetComponentsInChildren<Button>(true);
        soundToggle.onValueChanged.AddListener(OnSound);
        foreach (Button btn in btnObjects)
        {
            btn.onClick.AddListener(TouchSound);
        }

        // The key is seeded with 1 so that a first launch starts with sound on.
        if (!PlayerPrefs.HasKey("SoundOn"))
        {
            PlayerPrefs.SetInt("SoundOn", 1);
            PlayerPrefs.Save();
        }
        soundOn = PlayerPrefs.GetInt("SoundOn", 1);
        if (soundOn != 1)
        {
            // The listener is already attached, so changing isOn can call OnSound, which writes
            // the same value back and runs InitSound an extra time.
            soundToggle.isOn = true;
        }
        else
        {
            soundToggle.isOn = false;
        }

        InitSound(soundOn);
	}

    private void OnSound(bool _soundOn)
    {
        if (_soundOn)
        {
            soundOn = 0;
            PlayerPrefs.SetInt("SoundOn", 0);
            PlayerPrefs.Save();
        }
        else
        {
            soundOn = 1;
            PlayerPrefs.SetInt("SoundOn", 1);
            PlayerPrefs.Save();
        }

        InitSound(soundOn);
    }

    private void InitSound(int _soundOn)
    {
        // A value of 1 starts the background clip from the beginning; any other value stops the
        // source.
        if (_soundOn == 1)
        {
            audioSource.clip = backGroundSound;
            audioSource.Play();
        }
        else
        {
            audioSource.Stop();
        }
    }

    private void TouchSound()
    {
        if (soundOn == 1)
        {
            // PlayOneShot plays on the same source without replacing its clip, so the click sounds
            // over the background music.
            audioSource.PlayOneShot(touchSound);
        }
    }

    public void MagicSound()
    {
        if (soundOn == 1)
        {
            audioSource.PlayOneShot(magicSound);
        }
    }
}
