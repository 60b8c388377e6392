using UnityEngine;

/// <summary>
/// Colorful Bleach Bypass
/// </summary>
[AddComponentMenu("Colorful/Bleach Bypass")]
[ExecuteInEditMode]
public class CC_BleachBypass : CC_Base
{
	/// <summary>
	/// Bypass amount.
	/// </summary>
	public float amount = 1f;

	/// <summary>
	/// OnRenderImage is called after all rendering is complete to render image.
	/// </summary>
	private void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		// Amount is passed unchanged and set every frame, so inspector edits apply at once.
		material.SetFloat("_amount", amount);
			
		Graphics.Blit(source, destination, material);
	}
}
