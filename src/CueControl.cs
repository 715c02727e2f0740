using UnityEngine;

/// <summary>
/// 球杆（Prefabs/QiuGan 根物体）。target is the pivot the cue turns around when aiming.
/// </summary>
public class CueControl : MonoBehaviour
{
    private GameObject _target;

    /// <summary>
    /// The cue root is always placed on the cue ball, so until a target is set the cue turns
    /// around its own position, the cue ball's centre.
    /// </summary>
    public GameObject target
    {
        get { return _target != null ? _target : gameObject; }
        set { _target = value; }
    }
}
