/// <summary>
/// Which volume setting an audio source follows. sound is first, so a LoadVolume added in code
/// without a type plays at the sound volume.
/// </summary>
public enum TypeAudio
{
    sound,
    music
}
