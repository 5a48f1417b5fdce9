/*
 * Mutes the sibling AudioSource from the saved music or sound-effects toggle chosen by audioType,
 * and reapplies it on every setting change while enabled.
 */
using UnityEngine;

public class AudioSetter : MonoBehaviour {

    public enum AudioTypes {Music, SFx};
    AudioSource myAudio;
    public AudioTypes audioType;

    void Awake()
    {
        myAudio = GetComponent<AudioSource>();
    }

    void OnEnable()
    {
        SetAudio();
        SettingsManager.OnChangeSetting += SetAudio;
    }

    void OnDisable()
    {
        SettingsManager.OnChangeSetting -= SetAudio;
    }

    void SetAudio()
    {
        myAudio.mute = (audioType == AudioTypes.Music) ? (!SettingsManager.music) : (!SettingsManager.soundFx);
    }
}
