/*
 * Detects a swing from phone sensor readings to fire a cue strike, and turns a tilt reading into a
 * clamped angle. Start asks the current Android activity to readSensor, while bleControl and
 * phoneDirection each take one reading as a string. bleControl keeps a sliding window of three
 * samples and treats the middle one as a hit when it is a local peak above a threshold.
 */
using System;
using System.Globalization;
using UnityEngine;

/*小球打击*/
public class PhoneStrike : MonoBehaviour
{
    private string playModeName;

    /// <summary>
    /// Three consecutive samples, oldest to newest; hit is the candidate peak compared with its
    /// neighbours.
    /// </summary>
    private float beforeHit;
    private float hit;
    private float afterHit;
    //平均值
    private float averageNum;
    float average = 2.2f;

    void Start()
    {
        beforeHit = 0;
        hit = 0;
        afterHit = 0;
        //调用安卓的方法写到这里
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");    //获得unity主activity
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");     //获得在Manifest里主行为的类
        jo.Call("readSensor");
    }
    // Update is called once per frame
    void Update()
    {
    }

    public void bleControl(string phoneHit)
    {
        if (GameFactory.GetInstance().useCue == 1 || phoneHit.Equals(string.Empty))
        {
            return;
        }
        if (GameFactory.GetInstance().playerType == PlayerType.Batter ||
                GameFactory.GetInstance().playerType == PlayerType.Free)
        {
            playModeName = GameFactory.GetInstance().playMode.ToString();
            // The window is fed only in StrikeBall mode, with the cue shown and beforeHitTime at
            // least 1.
            if (GameFactory.GetInstance().playMode == PlayMode.StrikeBall && GameFactory.GetInstance().cueObj.activeSelf && GameFactory.GetInstance().beforeHitTime >= 1)
            {
                afterHit = float.Parse(phoneHit, CultureInfo.InvariantCulture) - 9.8f;
                float threshold = GameFactory.GetInstance().strikeTemp_0;
                float strikeValue = GameFactory.GetInstance().strikeValue_0;
                // clubType 1 takes the _1 threshold and strike value, and any other club takes the
                // _0 pair; novices use a fixed 1.6 threshold.
                if (GameFactory.GetInstance().clubType == 1)
                {
                    threshold = GameFactory.GetInstance().strikeTemp_1;
                    strikeValue = GameFactory.GetInstance().strikeValue_1;
                }
                if (GameFactory.GetInstance().isNovice)
                {
                    threshold = 1.6f;
                }
                // Example with threshold 2.2: raw readings 10.3, 12.8 and 11.0 give 0.5, 3.0 and
                // 1.2, so on the third call hit 3.0 beats both neighbours and strikes with force
                // Config.cueMaxForce * (3.0 - strikeValue).
                if (hit >= threshold &&
                        hit > beforeHit && hit > afterHit &&
                        averageNum >= 0)
                {
                    // The peak is capped at 12 while serveCueBall is set and at 20 otherwise,
                    // before it scales the force.
                    if ((GameFactory.GetInstance().gamePlayModel.serveCueBall == true))
                    {
                        //如果自由打开球模式,那么hit强度就要重新计算
                        if (hit > 12)
                        {
                            hit = 12;
                        }
                    }
                    else if (hit > 20)
                    {
                        hit = 20;
                    }
                    GameFactory.GetInstance().blueTouthLEObj.GetComponent<BluetoothLE>().flag = string.Empty;
                    // Novices strike only in the seventh course step; in earlier steps the peak is
                    // still consumed and the window reset.
                    if (GameFactory.GetInstance().isNovice && NoviceCourse.instance.noviceType == NoviceCourseType.Seventh)
                    {
                        GameFactory.GetInstance().onClickObj.GetComponent<OnClick>().strike(Config.cueMaxForce * (hit - strikeValue));
                    }
                    else if (!GameFactory.GetInstance().isNovice)
                    {
                        GameFactory.GetInstance().onClickObj.GetComponent<OnClick>().strike(Config.cueMaxForce * (hit - strikeValue));
                    }
                    //hit == 0后重置碰撞计算
                    beforeHit = 0;
                    hit = 0;
                    afterHit = 0;
                    GameFactory.GetInstance().beforeHitTime = 0;
                }
                // Slides the window by one sample; after a strike this leaves beforeHit and hit at
                // zero, so the next peak needs two fresh samples.
                beforeHit = hit;
                hit = afterHit;
            }
        }

    }

    public void phoneDirection(string anglePhone)
    {
        //最高正负10
        float angle = float.Parse(anglePhone, CultureInfo.InvariantCulture);
        // Readings within ±2 count as level; larger ones are offset and clamped to ±10, so 7
        // gives 5, -5 gives -3 and 20 gives 10.
        if (angle >= -2 && angle <= 2)
        {
            angle = 0;
        }
        else if (angle > 2)
        {
            angle -= 2;
        }
        else if (angle < -2)
        {
            angle += 2;
        }
        // Clamping comes after the offset, so any reading of 12 or more gives 10, and -12 or less
        // gives -10.
        if (angle >= 10)
        {
            angle = 10;
        }
        else if (angle <= -10)
        {
            angle = -10;
        }
        GameFactory.GetInstance().phoneAngle = angle;
    }

}
