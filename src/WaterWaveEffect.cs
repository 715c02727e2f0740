using UnityEngine;

/// <summary>
/// 切换 AR/3D 时 UI 摄像机上的水波纹效果。The wave is its shader's drawing, and there is no renderer
/// here: Play does nothing.
/// </summary>
public class WaterWaveEffect : PostEffectBase
{
    public void Play()
    {
    }
}
