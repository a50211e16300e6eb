/*
 * Full-screen image effect that copies the camera image through a material built from a shader
 * found by name. When that shader cannot be found, it falls back to a plain copy.
 */
using UnityEngine;

public class ShadowBlur : MonoBehaviour
{
    private Material curMaterial;
    public Shader shader = null;
    public Vector4 _BlurOffsets = new Vector4(4,4,0,0);
    public Vector4 _MainTex_TexelSize = new Vector4(512,512,0,0);

    /// <summary>
    /// Builds the material on first access and caches it. If the shader lookup fails, it returns
    /// null and tries again on the next access.
    /// </summary>
    public Material myMaterial
    {
        get
        {
            if (curMaterial == null)
            {
                shader = Shader.Find("Hidden/Huse");
                if (shader == null) return null;
                curMaterial = new Material(shader);
                // HideAndDontSave keeps the runtime material out of the hierarchy and scene saves,
                // so it must be destroyed by hand, as OnDisable does.
                curMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
                curMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return curMaterial;
        }
    }

    void Start()
    {
        // Turns the component off when the platform has no image effect support, which stops
        // OnRenderImage from being called.
        if (!SystemInfo.supportsImageEffects)
        {
            enabled = false;
            return;
        }

        if (myMaterial != null && !myMaterial.shader.isSupported)
        {
            enabled = false;
        }
    }

    void OnRenderImage(RenderTexture sourceTexture, RenderTexture destTexture)
    {
        if (myMaterial!=null)
        {
            Graphics.Blit(sourceTexture, destTexture, myMaterial);
        }
        else
        {
            Graphics.Blit(sourceTexture, destTexture);
        }
    }

    void OnDisable()
    {
        if (curMaterial!=null)
        {
            // Destroying here frees the hidden material; the getter builds a new one if the effect
            // runs again.
            DestroyImmediate(curMaterial);
        }
    }
}
