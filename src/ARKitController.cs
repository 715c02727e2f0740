/*
 * Switches the game between its ordinary camera view and an ARKit view and, while in AR mode,
 * moves the AR camera from the session pose and pulses a placement plane every frame. ChangeBlack
 * is the entry point: it fades a black overlay in, then either starts AR through InitARKit or
 * pauses the session, swaps cameras, calls ARSwitch to pick the matching UI, and fades the overlay
 * out. InitARKit places the camera rig, runs the session, creates the anchor manager and
 * re-parents the balls, shadows, cue and scene model under ARObjectParent. ScenceSetUp then starts
 * ShowTable, which keeps that parent hidden for two seconds while the plane shows, and RestARScene
 * resets tracking and reruns the same sequence. m_session is assigned only in InitARKit, so every
 * other method that calls it expects ChangeBlack(true) to have run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.XR.iOS;
public class ARKitController : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so if several instances exist, the last one to wake is the one stored here.
    /// </summary>
    public static ARKitController instance;
    [HideInInspector]
    public GameObject ARObjectParent = null;

    public MeshRenderer planMat;
    public Camera ar_camera;
    public Camera old_camera;
    float shake = 0;
    /// <summary>
    /// Holds the anchor ids of ARObjectParent and cameraParent, added in ScenceSetUp; the set drops
    /// duplicates when AR is entered again.
    /// </summary>
    HashSet<string> m_Clones = new HashSet<string>();
    UnityARSessionNativeInterface m_session;
    Coroutine showTable;
    /// <summary>
    /// Clear material taken from a UnityARVideo before it is destroyed, so the replacement added in
    /// SetupNewCamera keeps the same material.
    /// </summary>
    Material savedClearMaterial;

    [Header("AR Config")]
    public UnityARPlaneDetection planeDetection = UnityARPlaneDetection.Horizontal;
    public bool getPointCloud = true;
    public bool enableLightEstimation = true;
    public UnityARAlignment startAlignment = UnityARAlignment.UnityARAlignmentGravity;
    UnityARAnchorManager unityARAnchorManager;
    /// <summary>
    /// Filled from the inspector fields in Start; StartPlaneTesting and RestARScene run the session
    /// with it.
    /// </summary>
    public ARKitWorldTrackingSessionConfiguration config = new ARKitWorldTrackingSessionConfiguration();

    [Header("Plane")]
    public GameObject planePrefab;

    [HideInInspector]
    public bool isHasPlane = false;

    [Header("AR isTest")]
    public bool isTest = false;
    public GameObject cameraParent;
    private void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        // Start runs before any OnGUI button can begin ChangeBlack, so these values are in place
        // before the first session run.
        config.planeDetection = planeDetection;
        config.alignment = startAlignment;
        config.getPointCloudData = getPointCloud;
        config.enableLightEstimation = enableLightEstimation;

    }

    // Update is called once per frame
    void Update()
    {
        // The flag is set only after InitARKit has assigned m_session, so CameraUpdate never runs
        // without a session.
        if (GameFactory.GetInstance().isARMode)
        {
            CameraUpdate();
            TablePlanShow();
        }
    }

    private void OnGUI()
    {
        ARKitTest();
    }

    void InitARKit()
    {
        // ARTestSetUp reads cameraParent and ar_camera, so both must be assigned. The session must
        // be fetched before StartPlaneTesting runs it, and ScenceSetUp comes last because it
        // starts the ShowTable coroutine.
        ARTestSetUp();
        m_session = UnityARSessionNativeInterface.GetARSessionNativeInterface();
        StartPlaneTesting();

        PlaneSetUp();
        ScenceSetUp();
    }


    void ScenceSetUp()
    {
        // The parent is created only once; later AR entries reuse it and just re-parent the
        // objects again.
        if (ARObjectParent == null)
        {
            ARObjectParent = new GameObject("ARObjectParent");
            ARObjectParent.transform.position = Vector3.zero;
            ARObjectParent.transform.rotation = Quaternion.identity;
            ARObjectParent.AddComponent<UnityARUserAnchorComponent>();
           
        }
        foreach (var item in GameFactory.GetInstance().ballDic)
        {
            item.Value.transform.SetParent(ARObjectParent.transform);
        }
        foreach (var item in GameFactory.GetInstance().ballDicRemove)
        {
            item.Value.transform.SetParent(ARObjectParent.transform);
        }
        foreach (var item in GameFactory.GetInstance().ballShadowList)
        {
            item.transform.SetParent(ARObjectParent.transform);
        }
        GameFactory.GetInstance().cueObj.transform.SetParent(ARObjectParent.transform);
        GameFactory.GetInstance().SceneModel.transform.SetParent(ARObjectParent.transform);
        GameFactory.GetInstance().SceneModel.transform.Find("obj").gameObject.SetActive(false);
        GameFactory.GetInstance().xuanDingObj.transform.SetParent(ARObjectParent.transform);
        // Hidden here until ShowTable reveals it.
        ShowAndClose(false);
        UnityARUserAnchorComponent arObj = ARObjectParent.GetComponent<UnityARUserAnchorComponent>();
        UnityARUserAnchorComponent arCamera = cameraParent.GetComponent<UnityARUserAnchorComponent>();
        m_Clones.Add(arObj.AnchorId);
        m_Clones.Add(arCamera.AnchorId);
        // The handle is kept so RestARScene can stop this coroutine before it starts a new one.
        showTable = StartCoroutine(ShowTable());
    }

    IEnumerator ShowTable()
    {
        ShowAndClose(false);
        planMat.gameObject.SetActive(true);
        // For two seconds only the plane is visible; after that the plane is hidden and the scene
        // is shown.
        yield return new WaitForSeconds(2f);
        planMat.gameObject.SetActive(false);
        ShowAndClose(true);
    }
    public void TablePlanShow()
    {
        // shake builds up frame time and wraps into [0,1), so the plane's alpha ramps up over one
        // second and then drops back. For example, 0.95 plus a 0.1 s frame gives 1.05, which wraps
        // to 0.05.
        shake += Time.deltaTime;
        shake = Mathf.Repeat(shake, 1);
        planMat.material.color = new Color(1, 1, 1, shake);
    }

    void ShowAndClose(bool _isShow)
    {
        // Before the scene is shown, each ball's BallTrigger.middle is reset to 0.
        if(_isShow)
        {
            foreach (var item in GameFactory.GetInstance().ballDic)
            {
                item.Value.GetComponent<BallTrigger>().middle = 0;
            }
        }
        // Everything parented in ScenceSetUp is shown or hidden together through this one object.
        ARObjectParent.SetActive(_isShow);
        
    }

    void StartPlaneTesting()
    {
        Application.targetFrameRate = 60;
        m_session.RunWithConfig(config);
        // Falls back to the main camera when none is assigned.
        if (ar_camera == null)
            ar_camera = Camera.main;
    }

    void StopPlaneTesting()
    {
        // This local config hides the field of the same name. It turns plane detection off but
        // keeps gravity alignment, point cloud data and light estimation.
        ARKitWorldTrackingSessionConfiguration config = new ARKitWorldTrackingSessionConfiguration();
        config.planeDetection = UnityARPlaneDetection.None;
        config.alignment = UnityARAlignment.UnityARAlignmentGravity;
        config.getPointCloudData = true;
        config.enableLightEstimation = true;
        m_session.RunWithConfig(config);
    }

    public void SetCamera(Camera newCamera)
    {
        // Removes the video component from the current camera and keeps its clear material before
        // moving to the new camera.
        if (ar_camera != null)
        {
            UnityARVideo oldARVideo = ar_camera.gameObject.GetComponent<UnityARVideo>();
            if (oldARVideo != null)
            {
                savedClearMaterial = oldARVideo.m_ClearMaterial;
                Destroy(oldARVideo);
            }
        }
        SetupNewCamera(newCamera);
    }

    private void SetupNewCamera(Camera newCamera)
    {
        ar_camera = newCamera;

        if (ar_camera != null)
        {
            // A video component already on the new camera is also removed, and its material takes
            // priority over the saved one, so exactly one fresh UnityARVideo ends up attached.
            UnityARVideo oldARVideo = ar_camera.gameObject.GetComponent<UnityARVideo>();

            if (oldARVideo != null)
            {
                savedClearMaterial = oldARVideo.m_ClearMaterial;
                Destroy(oldARVideo);
            }
            UnityARVideo unityARVideo = ar_camera.gameObject.AddComponent<UnityARVideo>();
            unityARVideo.m_ClearMaterial = savedClearMaterial;
        }
    }

    void CameraUpdate()
    {
        if (ar_camera != null)
        {
            // Pose is written to the local transform, so the camera moves relative to the
            // cameraParent rig.
            Matrix4x4 matrix = m_session.GetCameraPose();
            ar_camera.transform.localPosition = UnityARMatrixOps.GetPosition(matrix);
            ar_camera.transform.localRotation = UnityARMatrixOps.GetRotation(matrix);

            ar_camera.projectionMatrix = m_session.GetCameraProjection();
        }
    }

    void ClickScreen()
    {
        if (Input.touchCount > 0)
        {
            // Only the first touch, in its Began phase, counts, and only while the scene is
            // hidden.
            if (Input.GetTouch(0).phase == TouchPhase.Began && !ARObjectParent.activeSelf)
            {
                InistantiateGameObj();
            }
        }
    }
    void InistantiateGameObj()
    {

        // Touch position is turned into viewport coordinates, 0 to 1 across the screen, for the
        // ARPoint.
        Vector3 position = UnityEngine.Camera.main.ScreenToViewportPoint(Input.GetTouch(0).position);
        ARPoint point = new ARPoint
        {
            x = position.x,
            y = position.y
        };

        // prioritize reults types
        ARHitTestResultType[] resultTypes = {
                ARHitTestResultType.ARHitTestResultTypeExistingPlaneUsingExtent, 

        ARHitTestResultType.ARHitTestResultTypeFeaturePoint,
        ARHitTestResultType.ARHitTestResultTypeHorizontalPlane
        
    };

        // Types are tried in array order. The hit positions are never used; any hit with
        // isHasPlane set shows the scene and stops plane detection, once per hit found.
        foreach (ARHitTestResultType resultType in resultTypes)
        {
            List<ARHitTestResult> hitResults = m_session.HitTest(point, resultType);
            if (hitResults.Count > 0)
            {
                foreach (var hitResult in hitResults)
                {
                    if (isHasPlane)
                    {
                        ShowAndClose(true);
                        StopPlaneTesting();
                    }
                }
            }
        }
    }
    void PlaneSetUp()
    {
        unityARAnchorManager = new UnityARAnchorManager();
    }

    public void ARSwitch()
    {
        Transform root = GameFactory.GetInstance().gameUI.transform;
        // Runs after ChangeBlack has updated the flag. False selects GameUI and true selects
        // ARGameUI, and RotateBall's three references are pointed at the children of the active
        // panel.
        if (!GameFactory.GetInstance().isARMode)
        {
            GameFactory.GetInstance().gameUI.transform.Find("GameUI").gameObject.SetActive(true);
            GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").gameObject.SetActive(false);
            RotateBall.instance.smallRotateObj = root.Find("GameUI").Find("Rotate_Button").gameObject;
            RotateBall.instance.rotateObj = root.Find("GameUI").Find("Rotate_Sprite").gameObject;
            RotateBall.instance.blackBottom = root.Find("GameUI").Find("BlackBottom").gameObject;
        }
        else
        {
            GameFactory.GetInstance().gameUI.transform.Find("GameUI").gameObject.SetActive(false);
            GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").gameObject.SetActive(true);
            RotateBall.instance.smallRotateObj = root.Find("ARGameUI").Find("Rotate_Button").gameObject;
            RotateBall.instance.rotateObj = root.Find("ARGameUI").Find("Rotate_Sprite").gameObject;
            RotateBall.instance.blackBottom = root.Find("ARGameUI").Find("BlackBottom").gameObject;
        }
    }

    public IEnumerator ChangeBlack(bool _isAR)
    {
        // Alpha rises in 0.01 steps with a 0.01 s wait per step, about 100 waits, so the fade-in
        // takes at least one second.
        GameFactory.GetInstance().gameUI.transform.Find("Black").GetComponent<UITexture>().color = new Color(0,0,0,0);
        for (float i = 0; i < 1f; i += 0.01f)
        {
            GameFactory.GetInstance().gameUI.transform.Find("Black").GetComponent<UITexture>().color = new Color(0, 0, 0, i);
            yield return new WaitForSeconds(0.01f);
        }
        GameFactory.GetInstance().gameUI.transform.Find("Black").GetComponent<UITexture>().color = new Color(0, 0, 0, 1);
        // Cameras and scene objects are swapped only while the overlay is fully opaque.
        if (_isAR)
        {
            InitARKit();
            // The flag is raised after InitARKit, so Update only starts using the session once it
            // exists.
            GameFactory.GetInstance().isARMode = true;
            m_session.Run();
            ar_camera.gameObject.SetActive(true);
            old_camera.gameObject.SetActive(false);
            GameFactory.GetInstance().SceneModel.transform.Find("obj").gameObject.SetActive(false);
            // A cue value of 0 is changed to 2, both in the saved status and in the factory.
            if (GameFactory.GetInstance().useCue == 0)
            {
                GameStatus.setUseCue(2);
                GameFactory.GetInstance().useCue = 2;
            }                  
            ARSwitch();
        }
        else
        {
            GameFactory.GetInstance().isARMode = false;
            m_session.Pause();
            ar_camera.gameObject.SetActive(false);
            old_camera.gameObject.SetActive(true);
            GameFactory.GetInstance().SceneModel.transform.Find("obj").gameObject.SetActive(true);
            ARSwitch();
        }
        // Mirror of the fade-in: alpha goes from 1 down to 0 in 0.01 steps.
        for (float i = 1; i > 0f; i -= 0.01f)
        {
            GameFactory.GetInstance().gameUI.transform.Find("Black").GetComponent<UITexture>().color = new Color(0, 0, 0, i);
            yield return new WaitForSeconds(0.01f);
        }
        GameFactory.GetInstance().gameUI.transform.Find("Black").GetComponent<UITexture>().color = new Color(0, 0, 0, 0);
    }
    public void RestARScene()
    {
        // Hides the scene, restarts tracking with the field config, then replays the plane intro.
        // The old coroutine is stopped first so that an earlier run cannot reveal the scene early.
        ShowAndClose(false);
        UnityARSessionRunOption options = UnityARSessionRunOption.ARSessionRunOptionResetTracking;
        m_session.RunWithConfigAndOptions(config, options);
        if (showTable != null) StopCoroutine(showTable);
        showTable = StartCoroutine(ShowTable());
    }
    private void ARTestSetUp()
    {
        // Puts the rig at a fixed world pose with its camera zeroed inside it, then switches from
        // the old camera to the rig.
        cameraParent.transform.position = new Vector3(-1.566f, 1.246f, 0);
        cameraParent.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        ar_camera.transform.localPosition = Vector3.zero;
        ar_camera.transform.localEulerAngles = Vector3.zero;
        cameraParent.SetActive(true);
        old_camera.gameObject.SetActive(false);
    }
    void ARKitTest()
    {
        // The debug buttons are drawn only when isTest is set in the inspector.
        if (!isTest)
            return;
        if (GUI.Button(new Rect(100, 300, 300, 100), "关闭场景"))
        {
            ShowAndClose(false);
        }
        if (GUI.Button(new Rect(500, 300, 300, 100), "打开场景"))
        {
            ShowAndClose(true);
        }
        if (GUI.Button(new Rect(100, 500, 300, 100), "暂停"))
        {
            m_session.Pause();
        }
        if (GUI.Button(new Rect(500, 500, 300, 100), "重置按钮"))
        {
            // The reset button builds a fresh config from the inspector fields instead of using
            // the config field, then runs it with the tracking-reset option.
            ARKitWorldTrackingSessionConfiguration config = new ARKitWorldTrackingSessionConfiguration();
            config.planeDetection = planeDetection;
            config.alignment = startAlignment;
            config.getPointCloudData = getPointCloud;
            config.enableLightEstimation = enableLightEstimation;
            UnityARSessionRunOption options = UnityARSessionRunOption.ARSessionRunOptionResetTracking;
            m_session.RunWithConfigAndOptions(config, options);
        }
        if (GUI.Button(new Rect(100, 700, 300, 100), "AR模式"))
        {
            // Plays the wave effect on the UI camera, then starts the same fade transition used
            // for entering AR.
            UICamera.mainCamera.gameObject.GetComponent<WaterWaveEffect>().Play();
            StartCoroutine(ChangeBlack(true));
        }
        if (GUI.Button(new Rect(500, 700, 300, 100), "3D模式"))
        {
            UICamera.mainCamera.gameObject.GetComponent<WaterWaveEffect>().Play();
            StartCoroutine(ChangeBlack(false));
            
        }

    }

    
}
