using UnityEngine;

/// <summary>
/// Colorful Fast Vignette
/// </summary>
[AddComponentMenu("Colorful/Fast Vignette")]
[ExecuteInEditMode]
public class CC_FastVignette : CC_Base
{
	/// <summary>
	/// Vignette sharpness.
	/// </summary>
	public float sharpness = 10f;

	/// <summary>
	/// Vignette Darkness.
	/// </summary>
	public float darkness = 30f;

	/// <summary>
	/// OnRenderImage is called after all rendering is complete to render image.
	/// </summary>
	private void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		// Inspector values are scaled for the shader: sharpness 10 becomes 0.1 and darkness 30
		// becomes 0.6.
		material.SetFloat("_sharpness", sharpness * 0.01f);
		material.SetFloat("_darkness", darkness * 0.02f);
			
		Graphics.Blit(source, destination, material);
	}
}
