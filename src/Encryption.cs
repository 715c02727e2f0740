/*
 * Turns command@param messages into requests to the remote server, then parses the JSON replies
 * into shared state on GameFactory. encryptionCallBack chooses a coroutine by command, and each
 * coroutine sends its request, waits for it and passes the response text on. A MAC code ends up in
 * playerModel.bleAddress, while rank entries replace rankingList before gamePlayModel.rankBool is
 * set.
 */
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
        GameFactory.GetInstance().OnGUI += "android=" + message;

        // Messages take the form "command@param". Known commands read parts[1], so one without
        // '@' throws.
        string[] parts = message.Split('@');
        switch (parts[0])
        {
            case "DownloadMac":
                // Both URLs differ only in pid (20051 here, 20001 for ranks); token and userCode
                // come from the current playerModel, and parts[1] is appended as it stands.
                StartCoroutine(DownloadMac("https://" + Config.remoteHost + ":5025/QyServer/qy.json?pid=20051&token=" + GameFactory.GetInstance().playerModel.token + "&userCode=" + GameFactory.GetInstance().playerModel.userCode + "&param=" + parts[1]));
                break;
            case "DownloadRank":
                StartCoroutine(DownloadRank("https://" + Config.remoteHost + ":5025/QyServer/qy.json?pid=20001&token=" + GameFactory.GetInstance().playerModel.token + "&userCode=" + GameFactory.GetInstance().playerModel.userCode + "&param=" + parts[1]));
                break;
            default:
                break;
        }
    }

    IEnumerator DownloadMac(string url)
    {
        // Only the part before '?' is logged, which keeps token and user code out of the OnGUI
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
        // Removing every square bracket lets a reply wrapped in an array parse as a single object;
        // brackets anywhere else, even inside strings, are removed too.
        data = data.Replace("[", string.Empty);
        data = data.Replace("]", string.Empty);
        JsonData jsonData = JsonMapper.ToObject(data);
        JsonData payload = jsonData["data"];
        string macCode = string.Empty;
        if (payload.Keys.Contains("macCode"))
        {
            macCode = (string)payload["macCode"];
        }
        // A missing macCode leaves an empty address; colons are stripped, so "AA:BB:CC" becomes
        // "AABBCC".
        macCode = macCode.Replace(":", string.Empty);
        GameFactory.GetInstance().playerModel.bleAddress = macCode;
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
        // Drops the first and last character, so "[{...}]" becomes "{...}"; the reply must be at
        // least two characters long.
        data = data.Substring(1, data.Length - 2);
        JsonData jsonData = JsonMapper.ToObject(data);
        JsonData payload = jsonData["data"];
        JsonData ranks = payload["user_fighting_capacity_rank"];
        // The list is emptied before refilling; a non-numeric rank makes Int32.Parse throw
        // partway, leaving the list partly filled and rankBool unchanged.
        GameFactory.GetInstance().rankingList.Clear();
        for (int i = 0; i < ranks.Count; i++)
        {
            RankModel rankModel = new RankModel();
            rankModel.rank = Int32.Parse((string)ranks[i]["rank"]);
            rankModel.iconType = (string)ranks[i]["iconType"];
            rankModel.icon = (string)ranks[i]["icon"];
            rankModel.uname = (string)ranks[i]["uname"];
            rankModel.sex = (string)ranks[i]["sex"];
            rankModel.circleName = (string)ranks[i]["circleName"];
            rankModel.user_fighting_capacity = (string)ranks[i]["user_fighting_capacity"];
            GameFactory.GetInstance().rankingList.Add(rankModel);
        }
        GameFactory.GetInstance().gamePlayModel.rankBool = true;
    }
}
