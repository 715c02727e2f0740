using UnityEngine;

/// <summary>
/// 切换 AR/3D 时 UI 摄像机上的水波纹效果。Play starts one wave; it runs for waveTime seconds and
/// then switches itself off.
/// </summary>
public class WaterWaveEffect : PostEffectBase
{
    public float waveTime = 1.0f;//波纹持续时间
    public float waveSpeed = 1.0f;//波纹扩散速度
    [HideInInspector] public float waveDistance;//波纹当前半径（屏幕比例）
    private float waveStartTime;

    public void Play()
    {
        waveStartTime = Time.time;
        waveDistance = 0;
        enabled = true;
    }

    void Update()
    {
        float t = Time.time - waveStartTime;
        if (t > waveTime)
        {
            enabled = false;
            return;
        }
        waveDistance = t * waveSpeed;
    }
}
