/*
 * Keeps the sound and music on/off flags and volumes in static fields and stores them in
 * PlayerPrefs under four keys. Awake writes the defaults (enabled, volume 1) for any key that is
 * missing, loads all four, and raises E_ChangeSetting; Start raises it again. LoadVolume
 * components listen to that event and rescale their AudioSource. The PlayAudio overloads play a
 * clip either on a source the caller supplies, creating one with LoadVolume when it is null, or on
 * a new one-shot object whose TimeDestructor is given the clip length.
 */
using UnityEngine;

// --------------------------------- для установки громкости в меню и в игре

public delegate void DELEGATE_void();

[AddComponentMenu("Audio/AudioData")]
public class AudioData : MonoBehaviour {
	/// <summary>
	/// Lazy singleton access: when thisComponent is null, a read searches the scene with
	/// FindObjectOfType and caches the result; the setter replaces the cached instance.
	/// </summary>
	public static AudioData i {

		get {
			if(thisComponent == null)
			{
				thisComponent = FindObjectOfType<AudioData>();
			}
			return thisComponent;
		}
		set {
			thisComponent = value;
		}
	}
	static AudioData thisComponent;

	const string keyEnableSound = "enableSound";
	const string keyVolumeSound = "volumeSound";

	const string keyEnableMusic = "enableMusic";
	const string keyVolumeMusic = "volumeMusic";
	
	/// <summary>
	/// Listeners read the static fields below when this fires, so those fields must be set before
	/// CallEventChangeSetting is called.
	/// </summary>
	public static event DELEGATE_void E_ChangeSetting;   // event, который вызовется при обонавлениии настроек

	public static bool enableSound;                 // вкл. выкл. звуки
	public static bool enableMusic;
	public static float volumeSound;                // громкость звука
	public static float volumeMusic;

	void Awake()
	{
		// Defaults are written only for keys that are missing, so LoadAudioOptions just below
		// finds all four keys on the first run as well.
		if(!PlayerPrefs.HasKey(keyEnableSound))
		{
			enableSound = true;
			PlayerPrefs.SetInt(keyEnableSound, 1);
		}

		if(!PlayerPrefs.HasKey(keyEnableMusic))
		{
			enableMusic = true;
			PlayerPrefs.SetInt(keyEnableMusic, 1);
		}

		if(!PlayerPrefs.HasKey(keyVolumeSound))
		{
			volumeSound = 1;
			PlayerPrefs.SetFloat(keyVolumeSound, 1);
		}

		if(!PlayerPrefs.HasKey(keyVolumeMusic))
		{
			volumeMusic = 1;
			PlayerPrefs.SetFloat(keyVolumeMusic, 1);
		}

		LoadAudioOptions();

		// The Start call also reaches every listener that subscribed in its own Awake, including
		// one whose Awake ran after this one.
		CallEventChangeSetting();
	}

	void Start()
	{
		CallEventChangeSetting();
	}
			
	/// <metods>
	public static void SaveAudioOptions()
	{
		// Only writes the current static values; it does not raise E_ChangeSetting, so callers
		// raise it themselves when listeners must update.
		PlayerPrefs.SetInt(keyEnableSound, DigMetods.ConvertBoolToInt(enableSound));
		PlayerPrefs.SetInt(keyEnableMusic, DigMetods.ConvertBoolToInt(enableMusic));
		PlayerPrefs.SetFloat(keyVolumeSound, volumeSound);
		PlayerPrefs.SetFloat(keyVolumeMusic, volumeMusic);
	}

	public static void LoadAudioOptions()
	{
		// The stored ints are turned back into bools through DigMetods, the reverse of the
		// conversion used in SaveAudioOptions.
		enableSound  = DigMetods.ConvertIntToBool(PlayerPrefs.GetInt(keyEnableSound));
		enableMusic = DigMetods.ConvertIntToBool(PlayerPrefs.GetInt(keyEnableMusic));
		volumeSound  = PlayerPrefs.GetFloat(keyVolumeSound);
		volumeMusic  = PlayerPrefs.GetFloat(keyVolumeMusic);
	}

	public static void ResetAudioOptions()
	{
		// Changes memory only: call SaveAudioOptions to store the values and
		// CallEventChangeSetting to apply them to playing sources.
		enableSound = enableMusic = true;
		volumeSound = volumeMusic = 1;
	}

	public static void CallEventChangeSetting()
	{ 
		// The null check is needed because invoking an event with no subscribers would throw a
		// NullReferenceException.
		if(E_ChangeSetting != null) 
			E_ChangeSetting();
	}	// вызывает событие изменения настроек
	/// </metods>
	
	/// <play_audio>

	public static void PlayAudio(ref AudioSource audioSource, AudioClip clip, bool notPlay_If_isPlaying = false)
	{
		if(clip == null)
			return;

		// When the source is null, a new GameObject with an AudioSource and a LoadVolume is
		// created and written back through ref, so the caller keeps reusing it on later calls.
		if(audioSource == null)
		{
			GameObject tempAudio = new GameObject("AudioSorce");
			audioSource = tempAudio.AddComponent<AudioSource>();
			tempAudio.AddComponent<LoadVolume>();
		}

		// With notPlay_If_isPlaying set, a source that is still playing is left alone and the new
		// clip is dropped; otherwise the clip replaces what is playing and starts from the
		// beginning.
		if(notPlay_If_isPlaying)
		{
			if(clip != null)
			if(!audioSource.isPlaying)
			{
				audioSource.clip = clip;
				audioSource.Play();
			}
		}
		else
		{
			if(clip != null)
			{
				audioSource.clip  = clip;
				audioSource.Play();
			}
		}
	}

	public static void PlayAudio(AudioClip clip)//один раз воспроизвести
	{
		if(clip == null)
			return;

		// Each call creates a separate object, and timeDeley is set to clip.length, the clip's
		// running time.
		GameObject tempAudio = new GameObject("AudioSorce");
		AudioSource audioSource = tempAudio.AddComponent<AudioSource>();
		tempAudio.AddComponent<LoadVolume>();
		TimeDestructor timeDestructor = tempAudio.AddComponent<TimeDestructor>();
		timeDestructor.timeDeley = clip.length;

		audioSource.clip = clip;
		audioSource.Play();
	}

	public static void PlayAudio(AudioClip clip,Vector3 position)// один раз воспроизвести в указанном месте в мире
	{
		if(clip == null)
			return;

		GameObject tempAudio = new GameObject("AudioSorce");
		// Same as the overload above, except the object is placed at the given world position
		// before it plays.
		tempAudio.transform.position = position;
		AudioSource audioSource = tempAudio.AddComponent<AudioSource>();
		tempAudio.AddComponent<LoadVolume>();
		TimeDestructor timeDestructor = tempAudio.AddComponent<TimeDestructor>();
		timeDestructor.timeDeley = clip.length;

		audioSource.clip = clip;
		audioSource.Play();
	}
	/// </play_audio>

}
