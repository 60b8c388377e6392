/*
 * Scales each blob in arrBlobs uniformly by its own random base scale times a factor that
 * DigMetods.Upend derives every frame from the DamageReceiver's coeff_HP.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BlobScaleFromHP : MonoBehaviour 
{
	public Transform[] arrBlobs;
	public float[] scaleGranicaBlobs;
	public DamageReceiver sorceHP;
	void Awake ()
	{
		// Blobs start at zero scale, so none appears at its scene scale before Update first sets
		// it.
		for(int i = 0; i < arrBlobs.Length; i ++)
		{
			arrBlobs[i].localScale = Vector3.zero;
		}
	}
	void Start ()
	{
		// The array is rebuilt here, so its length always matches arrBlobs, and Update indexes
		// both with the same i.
		scaleGranicaBlobs = new float[arrBlobs.Length];
		for(int i = 0; i < arrBlobs.Length; i ++)
		{
			scaleGranicaBlobs[i] = Random.Range(minScale, maxScale);
		}
	}
	public float minScale;
	public float maxScale;
	void Update ()
	{
		float result_HP_Factor = DigMetods.Upend(sorceHP.coeff_HP, 1);
		
		for(int i = 0; i < arrBlobs.Length; i ++)
		arrBlobs[i].localScale = new Vector3(scaleGranicaBlobs[i] * result_HP_Factor, scaleGranicaBlobs[i] * result_HP_Factor, scaleGranicaBlobs[i] * result_HP_Factor);
	}
}
