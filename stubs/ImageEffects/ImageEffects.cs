// Stand-in for Unity Standard Assets image effects: ImageEffectBase and ImageEffects.RenderDistortion (no renderer: passes are counted).
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	public Material effectMaterial;

	protected Material material { get { return effectMaterial; } }
}

public class ImageEffects
{
	// Distortion passes asked for, and the material of the last one.
	public static int renders;
	public static Material lastMaterial;

	public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
	{
		renders++;
		lastMaterial = material;
	}
}
