/*
 * Gives a camera component a material built on demand from its shader, cached after the first
 * success and destroyed along with the component.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class PostEffectBase : MonoBehaviour
{
    public Shader shader;
    private Material _material;
    public Material _Material
    {
        get
        {
            // A missing or unsupported shader yields null, which is not cached, so each access
            // tries again.
            if (_material == null)
            {
                _material = GenerateMaterial(shader);
            }
            return _material;
        }
    }

    protected Material GenerateMaterial(Shader shader)
    {
        //是否支持Shader
        if (shader == null)
        {
            return null;
        }
        if (!shader.isSupported)
        {
            return null;
        }
        Material m = new Material(shader);
        m.hideFlags = HideFlags.DontSave;
        if (m)
        {
            return m;
        }
        return null;
    }

    void OnDestroy()
    {
        if (_material) Destroy(_material);
    }
}
