// Stand-in for the Unity-ARKit-Plugin (UnityEngine.XR.iOS) with no AR device: the session records
// whether it runs (run, pause, run again with reset tracking) and with which configuration; the camera
// pose and projection stay identity (no tracking). Hit tests find the planes the session was given
// (none unless the host gives some) while it runs and detects planes. Anchors get a fresh identifier.
using System;
using System.Collections.Generic;

namespace UnityEngine.XR.iOS
{
    public enum UnityARPlaneDetection { None = 0, Horizontal = 1 }
    public enum UnityARAlignment { UnityARAlignmentGravity }
    public enum UnityARSessionRunOption { ARSessionRunOptionResetTracking = 1 }
    public enum ARHitTestResultType
    {
        ARHitTestResultTypeFeaturePoint = 1,
        ARHitTestResultTypeHorizontalPlane = 2,
        ARHitTestResultTypeExistingPlaneUsingExtent = 16
    }

    public struct ARKitWorldTrackingSessionConfiguration
    {
        public UnityARAlignment alignment;
        public UnityARPlaneDetection planeDetection;
        public bool getPointCloudData;
        public bool enableLightEstimation;
    }

    public struct ARPoint
    {
        public double x, y;
    }

    public struct ARHitTestResult { }

    public class UnityARSessionNativeInterface
    {
        static UnityARSessionNativeInterface session;

        public bool isRunning { get; private set; }
        public ARKitWorldTrackingSessionConfiguration configuration { get; private set; }
        /// <summary>Planes in view: none unless given.</summary>
        public readonly List<ARHitTestResult> planes = new List<ARHitTestResult>();

        public static UnityARSessionNativeInterface GetARSessionNativeInterface()
        {
            return session ?? (session = new UnityARSessionNativeInterface());
        }

        public void RunWithConfig(ARKitWorldTrackingSessionConfiguration config)
        {
            configuration = config;
            isRunning = true;
        }
        public void RunWithConfigAndOptions(ARKitWorldTrackingSessionConfiguration config, UnityARSessionRunOption options) { RunWithConfig(config); }
        public void Run() { isRunning = true; }
        public void Pause() { isRunning = false; }

        public Matrix4x4 GetCameraPose() { return Matrix4x4.identity; }
        public Matrix4x4 GetCameraProjection() { return Matrix4x4.identity; }
        public List<ARHitTestResult> HitTest(ARPoint point, ARHitTestResultType types)
        {
            bool found = isRunning && configuration.planeDetection != UnityARPlaneDetection.None && types != ARHitTestResultType.ARHitTestResultTypeFeaturePoint;
            return found ? new List<ARHitTestResult>(planes) : new List<ARHitTestResult>();
        }
    }

    public static class UnityARMatrixOps
    {
        /// <summary>ARKit's right-handed pose to Unity's left-handed position.</summary>
        public static Vector3 GetPosition(Matrix4x4 matrix)
        {
            Vector4 c = matrix.GetColumn(3);
            return new Vector3(c.x, c.y, -c.z);
        }

        public static Quaternion GetRotation(Matrix4x4 matrix)
        {
            Vector4 r = matrix.GetColumn(0), u = matrix.GetColumn(1), f = matrix.GetColumn(2);
            Quaternion q = Quaternion.FromMatrix(new Vector3(r.x, r.y, r.z), new Vector3(u.x, u.y, u.z), new Vector3(f.x, f.y, f.z));
            return new Quaternion(q.x, q.y, -q.z, -q.w);
        }
    }

    public class UnityARUserAnchorComponent : MonoBehaviour
    {
        public string AnchorId { get; private set; }
        void Awake() { AnchorId = Guid.NewGuid().ToString(); }
    }

    public class UnityARVideo : MonoBehaviour
    {
        public Material m_ClearMaterial;
    }

    public class UnityARAnchorManager { }
}
