/*
 * Links three UI sliders to exposed AudioMixer volume parameters. Start reads each parameter in
 * decibels and converts it to a linear slider value. Only after that does it subscribe the
 * setters, so the first slider assignments do not write back to the mixer. Each setter turns a
 * slider value back into decibels with 20·log10, the inverse of the conversion in Start.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class AudioController : MonoBehaviour
{
    public AudioMixer audioMixer;
    public Slider masterVolumeSlider;
    public Slider musicVolumeSlider;
    public Slider efxVolumeSlider;

    private const string MasterParam = "Master";
    private const string MusicParam = "Music";
    private const string EFXParam = "Effects";

    void Start()
    {
       
        audioMixer.GetFloat(MasterParam, out float masterValue);
        audioMixer.GetFloat(MusicParam, out float musicValue);
        audioMixer.GetFloat(EFXParam, out float efxValue);

        // Converts decibels to a linear value: -20 dB gives 10^-1 = 0.1, and 0 dB gives 1.
        masterVolumeSlider.value = Mathf.Pow(10, masterValue / 20);
        musicVolumeSlider.value = Mathf.Pow(10, musicValue / 20);
        efxVolumeSlider.value = Mathf.Pow(10, efxValue / 20);

     
        masterVolumeSlider.onValueChanged.AddListener(SetMasterVolume);
        musicVolumeSlider.onValueChanged.AddListener(SetMusicVolume);
        efxVolumeSlider.onValueChanged.AddListener(SetEFXVolume);
    }

    // Set Master Volume
    public void SetMasterVolume(float value)
    {
        // A slider value of 1 becomes 0 dB, 0.5 becomes about -6 dB, and 0.1 becomes -20 dB.
        audioMixer.SetFloat(MasterParam, Mathf.Log10(value) * 20);
    }

    // Set Music Volume
    public void SetMusicVolume(float value)
    {
        audioMixer.SetFloat(MusicParam, Mathf.Log10(value) * 20);
    }

    // Set Effects Volume
    public void SetEFXVolume(float value)
    {
        audioMixer.SetFloat(EFXParam, Mathf.Log10(value) * 20);
    }
}
