/*
 * Button that toggles global audio. The state is stored as 1 or 0 under "sound", defaulting to on,
 * and it is applied by setting AudioListener.volume to 1 or 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButtonController : MonoBehaviour {
    private static string PersistKeyName = "sound";
    private Image image;
    public Sprite soundOn;
    public Sprite soundOff;

    void Awake() {
        this.image = this.GetComponent<Image>();
        this.GetComponent<Button> ().onClick.AddListener (this.clicked);
        // Calling isSoundEnable here also applies the saved mute state at startup.
        updateUI ();
    }

    void clicked() {
        // Flips the stored state, which also applies it to the audio, then redraws the sprite.
        enableSound (!isSoundEnable ());
        updateUI ();
    }

    void updateUI() {
        this.image.sprite = isSoundEnable () ? soundOn : soundOff;
    }

    public static void enableSound(bool b){
        PlayerPrefs.SetInt(PersistKeyName, b ? 1 : 0);
        PlayerPrefs.Save();
        _enableAudio (b);
    }

    public static bool isSoundEnable(){
        // Reading also applies the value to AudioListener, so every query re-syncs the volume.
        bool b = PlayerPrefs.GetInt (PersistKeyName, 1) == 1;
        _enableAudio (b);
        return b;
    }

    private static void _enableAudio(bool enable){
        AudioListener.volume = enable ? 1 : 0;
    }
}
