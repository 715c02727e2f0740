/*
 * Snapshot of a single shot: cue position, strike point, rotation and force, plus each ball's
 * position and rotation keyed by ball number in two dictionaries.
 */
using System.Collections.Generic;
using UnityEngine;

public class StrikeModel
{
    public Vector3 cuePos;
    public Vector3 cueStrikePos;
    public Vector3 cueRotate;
    public Dictionary<int, Vector3> ballPos;
    public Dictionary<int, Vector3> ballRotate;
    public float cueForce;

    public StrikeModel()
    {
        cuePos = Vector3.zero;
        cueRotate = Vector3.zero;
        ballPos = new Dictionary<int, Vector3>();
        ballRotate = new Dictionary<int, Vector3>();
        cueForce = 0;
    }
}
