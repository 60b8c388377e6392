using UnityEngine;

/// <summary>
/// Colorful Double Vision
/// </summary>
[AddComponentMenu("Colorful/Double Vision")]
[ExecuteInEditMode]
public class CC_DoubleVision : CC_Base
{
    /// <summary>
    /// Displace of double vision image.
    /// </summary>
    public Vector2 displace = new Vector2(0.7f, 0f);

   

	/// <summary>
	/// OnRenderImage is called after all rendering is complete to render image.
	/// </summary>
	private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
		// Displacement is in pixels, turned into a fraction of the screen: 0.7 px on a 1920-wide
		// screen gives about 0.00036.
		material.SetVector("_displace", new Vector2(displace.x / Screen.width, displace.y / Screen.height));
		
        Graphics.Blit(source, destination, material);
    }
}
