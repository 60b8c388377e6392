/*
 * Removes the in-scene movie, skip text and skip button. It then plays the intro as a handheld
 * full-screen movie that input can cancel, and from Start it loads scene 1.
 */
using UnityEngine;

public class MovieIntro : MonoBehaviour
{
    const string nameFileVideo = "nanomedix_intro.mp4";
    public I_GUI_MovieTexture movie;
    public I_GUI textSkip;
    public I_GUI_Button buttonSkip;

    void Awake()
    {
        Destroy(movie.gameObject);
        Destroy(textSkip.gameObject);
        Destroy(buttonSkip.gameObject);
        Handheld.PlayFullScreenMovie(nameFileVideo, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFill);
    }
    // Use this for initialization
    void Start()
    {
        OnEndMovie();
    }

    void OnEndMovie()
    {
        Application.LoadLevel(1);
    }
}
