using UnityEngine;

/// <summary>
/// 球的音效（每个球的 "Sound" 子物体）。There is no audio output here: StartBgm does nothing.
/// </summary>
public class GameSound : MonoBehaviour
{
    /// <summary>
    /// 播放音效；设置中关闭声音时不播放
    /// </summary>
    public void StartBgm(SoundType soundType)
    {
    }
}
