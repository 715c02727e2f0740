/*
 * Shows a loading screen while the scene at build index 1 loads in the background, with a random
 * tip, a progress bar and animated dots. Start begins the load and Update polls the operation each
 * frame. The scene is activated only once the displayed percentage has climbed to 100.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingUI : MonoBehaviour
{
    private AsyncOperation async = null;

    private int nowProcess;

    /// <summary>
    /// Seconds left until the dots label changes; it is reset to 0.5 after each change.
    /// </summary>
    private float time = 0.5f;
    /// <summary>
    /// Which dot count is shown next: 1, 2 or 3, cycling back to 1.
    /// </summary>
    private int index = 1;

    void Start()
    {
        StartCoroutine(loadScene());

        // The integer overload of Random.Range excludes its maximum, so this yields 0, 1 or 2 and
        // one of the three tips is always set.
        int tipsIndex = UnityEngine.Random.Range(0, 3);
        if (tipsIndex == 0) { gameObject.transform.Find("Toast_Label").GetComponent<UILabel>().text = "游戏中，点击确认击打按钮后，稍作停顿，再快速挥动手机，才不容易脱杆哟"; }
        else if (tipsIndex == 1) { gameObject.transform.Find("Toast_Label").GetComponent<UILabel>().text = "在免费中式黑8游戏中打进黑8获得胜利后，可获得金币奖励哟"; }
        else if (tipsIndex == 2) { gameObject.transform.Find("Toast_Label").GetComponent<UILabel>().text = "回合时间截止时，球未停止，则会恢复到上一轮的状态"; }
    }

    IEnumerator loadScene()
    {
        async = SceneManager.LoadSceneAsync(1);
        // While activation is held back, Unity stops reporting progress at 0.9 until activation is
        // allowed.
        async.allowSceneActivation = false;
        yield return async;
    }

    void Update()
    {
        if (async == null) { return; }

        int targetProcess;

        // Below 0.9 the real progress becomes a percentage, so 0.45 gives 45. At 0.9 the load has
        // gone as far as it can without activation, so the target jumps to 100.
        if (async.progress < 0.9f)
        {
            targetProcess = (int)(async.progress * 100);
        }
        else
        {
            targetProcess = 100;
        }

        // The shown percentage rises by at most one per frame, so the bar takes at least 100
        // frames to fill even when the load is instant.
        if (nowProcess < targetProcess) { nowProcess++; }

        gameObject.transform.Find("ProgressBar").GetComponent<UIProgressBar>().value = nowProcess / 100f;

        if (nowProcess == 100) { async.allowSceneActivation = true; }

        if (time > 0) { time -= Time.deltaTime; }
        else
        {
            if (index == 1)
            {
                gameObject.transform.Find("Point_Label").GetComponent<UILabel>().text = ".";
                index = 2;
            }
            else if (index == 2)
            {
                gameObject.transform.Find("Point_Label").GetComponent<UILabel>().text = "..";
                index = 3;
            }
            else if (index == 3)
            {
                gameObject.transform.Find("Point_Label").GetComponent<UILabel>().text = "...";
                index = 1;
            }

            time = 0.5f;
        }
    }
}
