using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using LitJson;

/*加密*/
public class Encryption : MonoBehaviour
{

    public void encryptionCallBack(string message)
    {
        // Appends to a shared debug text, which is never cleared here.
        GameFactory.GetInstance().OnGUI += "android=" + message;

        // Messages take the form "command@param". Known commands read str[1], so one without '@'
        // throws.
        string[] str = message.Split('@');
        switch (str[0])
        {
            case "DownloadMac":
                StartCoroutine(DownloadMac("https://" + Config.remoteHost + ":5025/QyServer/qy.json?pid=20051&token=" + GameFactory.GetInstance().playerModel.token + "&userCode=" + GameFactory.GetInstance().playerModel.userCode + "&param=" + str[1]));
                break;
            case "DownloadRank":
                StartCoroutine(DownloadRank("https://" + Config.remoteHost + ":5025/QyServer/qy.json?pid=20001&token=" + GameFactory.GetInstance().playerModel.token + "&userCode=" + GameFactory.GetInstance().playerModel.userCode + "&param=" + str[1]));
                break;
            default:
                break;
        }
    }

    IEnumerator DownloadMac(string url)
    {
        // Only the part before '?' is logged, which keeps the token and user code out of the debug
        // text.
        GameFactory.GetInstance().OnGUI += "url=" + url.Split('?')[0];
        HTTPRequest request = new HTTPRequest(new Uri(url));
        request.UseAlternateSSL = true;
        request.Send();
        // Waits until the request finishes before reading the response; a failed request has none.
        yield return StartCoroutine(request);
        if (request.Response == null) yield break;
        string data = request.Response.DataAsText;
        if (!data.Equals(string.Empty))
        {
            MacJson(data);
        }
    }

    private void MacJson(string data)
    {
        GameFactory.GetInstance().OnGUI += "data=" + data;
        // Removing every bracket lets an array-wrapped reply parse as one object, but brackets
        // inside values are lost too.
        data = data.Replace("[", string.Empty);
        data = data.Replace("]", string.Empty);
        JsonData jsonData = JsonMapper.ToObject(data);
        JsonData jsonData2 = jsonData["data"];
        string str = string.Empty;
        if (jsonData2.Keys.Contains("macCode"))
        {
            str = (string)jsonData2["macCode"];
        }
        // Strips colons, so 12:34:56:78:9A:BC becomes 123456789ABC. A missing macCode stores an
        // empty address.
        str = str.Replace(":", string.Empty);
        GameFactory.GetInstance().playerModel.bleAddress = str;
    }

    IEnumerator DownloadRank(string url)
    {
        HTTPRequest request = new HTTPRequest(new Uri(url));
        request.UseAlternateSSL = true;
        request.Send();
        yield return StartCoroutine(request);
        if (request.Response == null) yield break;
        string data = request.Response.DataAsText;
        rankJson(data);
    }

    public static void rankJson(string data)
    {
        data = data.Substring(1, data.Length - 2);
        JsonData jsonData = JsonMapper.ToObject(data);
        JsonData jsonData2 = jsonData["data"];
        JsonData json1 = jsonData2["user_fighting_capacity_rank"];
        // The list is replaced rather than appended to, and rankBool is set only after every entry
        // has parsed.
        GameFactory.GetInstance().rankingList.Clear();
        for (int i = 0; i < json1.Count; i++)
        {
            RankModel rankModel = new RankModel();
            // The rank arrives as a string and must hold an integer, or Int32.Parse throws.
            rankModel.rank = Int32.Parse((string)json1[i]["rank"]);
            rankModel.iconType = (string)json1[i]["iconType"];
            rankModel.icon = (string)json1[i]["icon"];
            rankModel.uname = (string)json1[i]["uname"];
            rankModel.sex = (string)json1[i]["sex"];
            rankModel.circleName = (string)json1[i]["circleName"];
            rankModel.user_fighting_capacity = (string)json1[i]["user_fighting_capacity"];
            GameFactory.GetInstance().rankingList.Add(rankModel);
        }
        GameFactory.GetInstance().gamePlayModel.rankBool = true;
    }
}
