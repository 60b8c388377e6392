using UnityEngine;

public class VibrationToCamera : MonoBehaviour {


	// Use this for initialization
	void Start () {
		// Needs a main camera carrying CameraShake, or this throws on start.
		Camera.main.GetComponent<CameraShake>().Play(0.2f);
	}
}
