/*
 * Blends the renderer's material between two materials every frame, using mix from 0 to 1.
 */
using UnityEngine;

public class MaterialMix : MonoBehaviour
{
    public Material mat1;
    public Material mat2;
    [Range(0,1)]
    public float mix;

	void Start () 
	{
	
	}
	
	void Update () 
	{
        renderer.material.Lerp(mat1, mat2, mix);
	}
}
