using UnityEngine;

/// <summary>
/// Also renders the effect in the editor outside play mode.
/// </summary>
[ExecuteInEditMode]
public class WeaponAssist : ImageEffectBase
{

    // Use this for initialization
    void Start()
    {
	
    }
	
    // Update is called once per frame
    void Update()
    {
	
    }

    void OnDrawGizmos()
    {
    }


    void OnGUI()
    {
    }



    // Called by the camera to apply the image effect
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        // Applies the distortion material with both vector offsets at zero.
        ImageEffects.RenderDistortion(material, source, destination, 0, new Vector2(0f, 0f), new Vector2(0f, 0f));
    }

	
}
