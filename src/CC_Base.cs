using UnityEngine;

/// <summary>
/// Colorful Base Class.
/// Ensures common implementations of all colorful CC_Base classes
/// </summary>
[RequireComponent(typeof(Camera))]
public class CC_Base : MonoBehaviour
{
	/// <summary>
	/// Post processing shader.
	/// </summary>
	public Shader shader;

	/// <summary>
	/// Post processing material.
	/// </summary>
	private Material _material;

	/// <summary>
	/// Called during Start process.
	/// </summary>
	protected virtual void Start()
	{
		// Subclasses that override Start must call this so unsupported hardware or a missing
		// shader disables the effect.
		if (!SystemInfo.supportsImageEffects)
		{
			enabled = false;
			return;
		}

		if (!shader || !shader.isSupported)
			enabled = false;
	}

	/// <summary>
	/// Post processing material, created on demand.
	/// </summary>
	protected Material material
	{
		get
		{
			if (_material == null)
			{
				_material = new Material(shader);
				// HideAndDontSave keeps the material out of the scene and saved assets, so it has
				// to be destroyed by hand; the next access creates a new one.
				_material.hideFlags = HideFlags.HideAndDontSave;
			}
			return _material;
		}
	}

	/// <summary>
	/// Called when script is disabled (for clean up).
	/// </summary>
	protected virtual void OnDisable()
	{
		// DestroyImmediate, because the effects also run in edit mode.
		if (_material)
			DestroyImmediate(_material);
	}
}
