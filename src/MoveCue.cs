/*
 * Turns compass headings into cue rotation. getCompass parses a heading, stores the first one as
 * the starting heading in GameFactory.directionBenchmark, and converts each later one into a
 * signed offset from it. That offset is applied to the cue through iTween and then copied as a
 * direction to the Line component of the ball under key 0. A time field limits how often the cue
 * is turned.
 */
using System.Globalization;
using UnityEngine;

public class MoveCue : MonoBehaviour {

    private float direction;
    private static AndroidJavaObject _android = null;
    /// <summary>
    /// Starts at the 0.05 threshold so the first reading after the starting heading turns the cue
    /// at once; it then grows by Time.deltaTime only on calls that skip the rotation.
    /// </summary>
    private float time = 0.05f;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        
    }

    //安卓指南针
    public void getCompass(string directionString)
    {
        // float.Parse reads the host's dot decimals whatever the device's culture, and throws on
        // text it cannot read, so the sender must pass a plain number.
        direction = float.Parse(directionString, CultureInfo.InvariantCulture);
        //开始方向 和 当前方向 偏移
        if (GameFactory.GetInstance().directionBenchmark <= 180 && GameFactory.GetInstance().directionBenchmark >= 0)
        {
            // With a starting heading from 0 to 180, readings map to an offset between -180 and
            // 180: for a start of 100, 50 gives -50, 200 gives 100, and 350 gives 350 - 100 - 360
            // = -110.
            if (direction >= 0 && direction <= GameFactory.GetInstance().directionBenchmark)
            {
                direction = direction - GameFactory.GetInstance().directionBenchmark;
            }
            else if (direction <= GameFactory.GetInstance().directionBenchmark + 180 && direction > GameFactory.GetInstance().directionBenchmark)
            {
                direction = direction - GameFactory.GetInstance().directionBenchmark;
            }
            else if (direction > GameFactory.GetInstance().directionBenchmark + 180 && direction <= 360)
            {
                direction = direction - GameFactory.GetInstance().directionBenchmark - 360;
            }
        }
        else if (GameFactory.GetInstance().directionBenchmark > 180 && GameFactory.GetInstance().directionBenchmark <= 360)
        {
            // For a starting heading above 180 the wrap is on the low side: with 250, a reading of
            // 30 gives 30 - 250 + 360 = 140 and 300 gives 50.
            if (direction >= GameFactory.GetInstance().directionBenchmark - 180 && direction <= GameFactory.GetInstance().directionBenchmark)
            {
                direction = direction - GameFactory.GetInstance().directionBenchmark;
            }
            else if (direction >= 0 && direction <= GameFactory.GetInstance().directionBenchmark - 180)
            {
                direction = direction - GameFactory.GetInstance().directionBenchmark + 360;
            }
            else if (direction > GameFactory.GetInstance().directionBenchmark && direction <= 360)
            {
                direction = direction - GameFactory.GetInstance().directionBenchmark;
            }
        }
        //这里是因为临界值 导致球杆波动 把值取去掉
        //旋转球杆时，首先旋转度不要太小，其次不要超过180度，不然从第4项限跳到第1项限
        if (GameFactory.GetInstance().directionBenchmark == -1000)//记录开始的方向
        {
            // Neither range above matches -1000, so the raw heading becomes the starting heading
            // and this call does not rotate the cue.
            GameFactory.GetInstance().directionBenchmark = direction;
        }
        else
        {
            // activeSelf checks only the cue's own flag, not its parents; cueObj and the ballDic
            // entry under key 0 must both be set, since both are dereferenced here.
            if (GameFactory.GetInstance().cueObj.activeSelf)//指南针控制球杆
            {
                if (time >= 0.05f)
                {
                    time = 0;
                    // Half the offset is added to the cue's yaw, so an offset of 120 turns it 60 further.
                    iTween.RotateUpdate(GameFactory.GetInstance().cueObj, new Vector3(GameFactory.GetInstance().cueObj.transform.eulerAngles.x
                        , GameFactory.GetInstance().cueObj.transform.eulerAngles.y + direction / 2
                        , GameFactory.GetInstance().cueObj.transform.eulerAngles.z), 0.5f);

                    // The direction is the vector from the ball under key 0 to the cue's child
                    // named Cue, taken after the RotateUpdate call; a missing Cue child throws
                    // here.
                    GameFactory.GetInstance().ballDic[0].GetComponent<Line>().direction = GameFactory.GetInstance().cueObj.transform.Find("Cue").position
                        - GameFactory.GetInstance().ballDic[0].transform.position;
                }
                else
                {
                    time = time + Time.deltaTime;
                }
            }
        }
    }

}
