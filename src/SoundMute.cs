/*
 * Keeps a global mute flag, stored in PlayerPrefs under Volume as 1 for sound on and 0 for muted,
 * and applies it through AudioListener.volume. Each enable reloads the flag and, unless
 * ignoreButton is set, shows whichever of the mute and unmute buttons fits.
 */
using UnityEngine;
using UnityEngine.UI;


public class SoundMute : MonoBehaviour {
    public static bool soundMuted =false;
    [SerializeField]
    GameObject MuteButton, UnMuteButton;
    [SerializeField]
    bool ignoreButton;

    private void OnEnable() {
        Load();
        
    }

    /// <summary>
    /// With no saved key, the static flag keeps its current value; any stored value other than 1
    /// counts as muted.
    /// </summary>
    void Load() {
        
        if (PlayerPrefs.HasKey("Volume")) {
            if (PlayerPrefs.GetInt("Volume") == 1) {
                soundMuted = false;
            }
            else {
                soundMuted = true;
            }
        }
        if (!ignoreButton) {
            MuteCheck();
        }
        else if(ignoreButton){
            MuteCheckIgnore();
        }
    }

    void MuteCheckIgnore() {
        if (!soundMuted) {
            AudioListener.volume = 1;
            
        }
        else if (soundMuted) {
            AudioListener.volume = 0;
            
        }
    }

    public void MuteCheck() {
        if (!soundMuted) {
            AudioListener.volume = 1;
            MuteButton.SetActive(true);
            UnMuteButton.SetActive(false);
        }
        else if (soundMuted) {
            AudioListener.volume = 0;
            MuteButton.SetActive(false);
            UnMuteButton.SetActive(true);
        }
    }
    /// <summary>
    /// Saves straight away so the choice survives a restart.
    /// </summary>
    public void Mute() {
        soundMuted = true;
        MuteCheck();
        PlayerPrefs.SetInt("Volume", 0);
        PlayerPrefs.Save();
    }
    public void UnMute() {
        soundMuted = false;
        MuteCheck();
        PlayerPrefs.SetInt("Volume", 1);
        PlayerPrefs.Save();
    }
}
