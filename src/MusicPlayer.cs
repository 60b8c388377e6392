/*
 * Plays a list of clips in order, looping back to the first, on one object that survives scene
 * loads. A static flag makes any later copy destroy itself.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
    public AudioClip[] musics;
    public float nowProgressMusic;

    int indexNowClip = -1;
    public static bool gameContainsPrefab;

    void Awake()
    {
        if(gameContainsPrefab)
        {
            Destroy(this.gameObject);
        }
        else
        {
            MusicPlayer.gameContainsPrefab = true;
        }
    }

	void Start () 
	{
        // The random index is advanced once before playing, so the first clip heard is the one
        // after it: with 3 clips, index 2 plays clip 0.
        indexNowClip = Random.Range(0, musics.Length);
		if(audio != null && musics.Length != 0)
        {
            DontDestroyOnLoad(this.gameObject);
            PlayNext();
        }
        else
        {
            Destroy(this.gameObject);
        }
	}
    void PlayNext()
    {
        indexNowClip++;
        if(indexNowClip == musics.Length)
        {
            indexNowClip = 0;
        }
        audio.clip = musics[indexNowClip];
        audio.Play();
    }
	void Update () 
    {
        nowProgressMusic = audio.time / audio.clip.length;
        if(audio.isPlaying == false)
        {
            PlayNext();
        }
	}

    void OnApplicationQuit()
    {
        Destroy(this.gameObject);
    }
}
