using UnityEngine;

/// <summary>
/// Colorful Led
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("Colorful/LED")]
public class CC_Led : CC_Base
{
	/// <summary>
	/// Scale.
	/// </summary>
	public float scale = 80f;

	/// <summary>
	/// Brightness.
	/// </summary>
	public float brightness = 1.0f;

	/// <summary>
	/// OnRenderImage is called after all rendering is complete to render image.
	/// </summary>
	private void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		// Scale and brightness go to the shader unchanged, unlike the scaled vignette values.
		material.SetFloat("_scale", scale);
		material.SetFloat("_brightness", brightness);
			
		Graphics.Blit(source, destination, material);
	}
}
