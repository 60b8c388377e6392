/*
 * Links one AudioSource's volume to AudioData. Awake records the source's own volume as a factor,
 * and each E_ChangeSetting reapplies the enable flag and the global volume for this component's
 * TypeAudio.
 */
using UnityEngine;

//--------------- Для установки и воспроизведения звуков


[AddComponentMenu("Audio/LoadVolume")]
[RequireComponent(typeof(AudioSource))]
public class LoadVolume : MonoBehaviour {
	
	public TypeAudio typeAudio;
	
	public float startValueVolume = 1;
	void Awake()
	{
		AudioData.E_ChangeSetting += Appy_options; 
		// Read before the first Appy_options, so the authored volume is stored, not a scaled one.
		// Example: authored 0.5 with volumeSound 0.8 gives 0.4.
		startValueVolume = audio.volume;

		Appy_options();
	}

	public void Appy_options()            // вызывает метод загрузке и установке свеже измененых настроек
	{	
		// A source turned off in the settings is muted by setting its volume to 0, not stopped, so
		// it keeps playing silently.
		if(typeAudio == TypeAudio.sound)
		{
			if(AudioData.enableSound)
			{
				audio.volume = AudioData.volumeSound * startValueVolume;
			}
			else
				audio.volume = 0;
		}
		
		if(typeAudio == TypeAudio.music)
		{
			if(AudioData.enableMusic)
			{
				audio.volume = AudioData.volumeMusic * startValueVolume;
			}
			else
				audio.volume = 0;
		}
	}

	void OnDestroy()
	{
		// The event is static, so without this the destroyed component would stay subscribed and
		// still be called.
		AudioData.E_ChangeSetting -= Appy_options; 
	}
}
