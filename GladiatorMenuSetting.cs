/*
 * Links the two volume sliders to PlayerPrefs and the audio mixers. Start loads the saved values,
 * defaulting to 1. Any later change saves both sliders and reapplies the same decibel curve that
 * AudioSetterOnStart uses, under the same keys.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class GladiatorMenuSetting : MonoBehaviour
{
	
	[SerializeField] private AudioMixerGroup _musicMixer;
	[SerializeField] private AudioMixerGroup _effectMixer;
	[SerializeField] private Slider _musicSlider;
	[SerializeField] private Slider _effectSlider;

	public const string _musicSaveString = "_musicSaveString";
	public const string _effectSaveString = "_effectSaveString";

	void Start () {
		// The values are assigned before the listeners are added, so loading them does not trigger
		// a save.
		_musicSlider.value = PlayerPrefs.GetFloat(_musicSaveString, 1);
		_effectSlider.value = PlayerPrefs.GetFloat(_effectSaveString, 1);
		
		_musicSlider.onValueChanged.AddListener(OnValueChange);
		_effectSlider.onValueChanged.AddListener(OnValueChange);
	}
	
	private void OnDestroy()
	{
		_musicSlider.onValueChanged.RemoveListener(OnValueChange);
		_effectSlider.onValueChanged.RemoveListener(OnValueChange);
	}

	/// <summary>
	/// The argument is ignored: both sliders are re-read so one handler serves either slider.
	/// </summary>
	private void OnValueChange(float vol)
	{
		PlayerPrefs.SetFloat(_musicSaveString, _musicSlider.value);
		PlayerPrefs.SetFloat(_effectSaveString, _effectSlider.value);
		
		// Same curve as at startup; for example a slider at 0.25 gives -(0.75^4)*80, about -25.3
		// dB.
		_musicMixer.audioMixer.SetFloat("musicVolume",
			-Mathf.Pow((PlayerPrefs.GetFloat(_musicSaveString, 1) - 1), 4) * 80);
		_effectMixer.audioMixer.SetFloat("effectVolume", 
			-Mathf.Pow((PlayerPrefs.GetFloat(_effectSaveString, 1) - 1), 4) * 80);
	}
}
