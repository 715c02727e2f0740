/*
 * Static helpers over PlayerPrefs for local settings, where each getter returns a fixed default
 * when its key is unset. Also provides a check of network reachability.
 */
using System;
using UnityEngine;
/// <summary>
/// 游戏状态记录
/// </summary>
public class GameStatus
{
    /// <summary>
    /// 获取网络连接状态
    /// </summary>     
    public static Boolean NetWorkStatus()
    {
        // Any reachability other than NotReachable counts as true. This shows that some network
        // exists, not that the server will answer.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 第一次进入
    /// </summary>
    public static void setInitGame(int initgame)
    {
        PlayerPrefs.SetInt("initgame", initgame);
    }
    public static int getInitGame()
    {
        // Reads 0 until setInitGame has run, so a fresh install reads 0.
        return PlayerPrefs.GetInt("initgame", 0);
    }
  

    /// <summary>
    /// 音乐设置
    /// </summary>
    public static void setSound(int sound)
    {
        PlayerPrefs.SetInt("sound", sound);
    }
    public static int getSound()
    {
        return PlayerPrefs.GetInt("sound", 1);
    }

    public static void setLine(int line)
    {
        PlayerPrefs.SetInt("line", line);
    }

    public static int getLine()
    {
        return PlayerPrefs.GetInt("line",1);
    }
  
    public static void setNoviceCourse(String noviceCourse)
    {
        PlayerPrefs.SetString("NoviceCourse", noviceCourse);
    }
    public static String getNoviceCourse()
    {
        return PlayerPrefs.GetString("NoviceCourse","0");
    }

    public static void setHand(String hand)
    {
        PlayerPrefs.SetString("Hand", hand);
    }
    public static String getHand()
    {
        return PlayerPrefs.GetString("Hand", "left");
    }

    public static void setUseCue(int useCue)
    {
        PlayerPrefs.SetInt("UseCue", useCue);
    }
    public static int getUseCue()
    {
        return PlayerPrefs.GetInt("UseCue", 2);
    }

    public static void setUseClub(int useClub)
    {
        PlayerPrefs.SetInt("useClub", useClub);
    }
    public static int getUseClub()
    {
        return PlayerPrefs.GetInt("useClub", 0);
    }
    /// <summary>
    /// Stored under "useNum", which is the key getUseNoviceCourseNum reads.
    /// </summary>
    public static void setNoviceCourseNum(int useNum)
    {
        PlayerPrefs.SetInt("useNum",useNum);
    }
    public static int getUseNoviceCourseNum()
    {
        return PlayerPrefs.GetInt("useNum", 0);
    }


    /// <summary>
    /// 初始化
    /// </summary>
    public static void initGame()
    {
        setSound(1);
        setLine(1);
        setInitGame(1);
        setNoviceCourse("0");
        setHand("left");
    }
}
