using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// 异步下载头像。One instance on its own GameObject that lives across scenes; the download runs in
/// the background and the texture is set on the main thread. Failures leave the texture as it was.
/// </summary>
public class AsyncImageDownload : MonoBehaviour
{
    private static AsyncImageDownload _instance;
    private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };

    public static AsyncImageDownload Instance
    {
        get { return _instance; }
    }

    public static void CreateSingleton()
    {
        if (_instance != null)
        {
            return;
        }
        GameObject obj = new GameObject("AsyncImageDownload");
        DontDestroyOnLoad(obj);
        _instance = obj.AddComponent<AsyncImageDownload>();
    }

    public void SetAsyncImage(string url, UITexture target)
    {
        if (string.IsNullOrEmpty(url) || target == null)
        {
            return;
        }
        StartCoroutine(DownloadImage(url, target));
    }

    IEnumerator DownloadImage(string url, UITexture target)
    {
        Task<byte[]> task;
        try
        {
            task = client.GetByteArrayAsync(url);
        }
        catch (Exception)
        {
            yield break;
        }
        while (!task.IsCompleted)
        {
            yield return null;
        }
        if (task.Status != TaskStatus.RanToCompletion || target == null)
        {
            yield break;
        }
        Texture2D texture = new Texture2D(2, 2);
        if (texture.LoadImage(task.Result))
        {
            target.mainTexture = texture;
        }
    }
}
