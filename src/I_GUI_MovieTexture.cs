/*
 * Plays the movie named by nameFile full-screen on handheld devices, optionally right after Awake;
 * Play does nothing unless isSizeFullScreen is set.
 */
using UnityEngine;

public class I_GUI_MovieTexture : I_GUI
{
	const float _length = 1f;
	public string nameFile = string.Empty;
	public bool isPlayOnStart;

	void Awake ()
	{
		VirtualAwake ();
		if (isPlayOnStart) Play ();
	}

	public void Play ()
	{
		if (isSizeFullScreen)
			Handheld.PlayFullScreenMovie(nameFile,Color.black, FullScreenMovieControlMode.CancelOnInput,FullScreenMovieScalingMode.AspectFill);
	}

	void Stop ()
	{
	}
}
