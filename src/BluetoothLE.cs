/*
 * Reads motion samples from a Bluetooth LE cue sensor and turns them into strikes and cue-shift
 * flags for the game. Start calls Initialize, and its success callback starts a scan that queues
 * each found peripheral in addressList. Update connects to the first queued address, then calls
 * read once the connection callback has stored an address. Every notification is decoded into
 * three scaled axis values and passed to bleControl, which looks for a peak in acceleration
 * magnitude and calls strike on the OnClick component. FixedUpdate and the coroutines cycle flag
 * and flagFront to drive InitGame's cue-shift display, and orient1/orient2 can also set flag from
 * an axis-based motion test.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class BluetoothLE : MonoBehaviour
{
    //设备搜索目标列表
    private List<string> addressList;
    //设备连接状态
    private bool connected;
    //自定义地址
    private string address = string.Empty;
    //自定义设备调用UUID
    private string serviceUUID;
    //自定义调用UUID
    private string characteristicUUID;
    //设备调用UUID列表
    private Dictionary<string, string> serviceUUIDList;
    //返回字节组
    private byte[] data;

    /// <summary>
    /// Passed as the final argument of ScanForPeripheralsWithServices in OnScan.
    /// </summary>
    private bool scanBool;
    //找到目标设备
    private string response;
    //返回数据长度
    private string playModeName;
    /// <summary>
    /// Holds the text of the last exception thrown by bleControl inside the notification callback,
    /// so a failing sample does not propagate out of the callback.
    /// </summary>
    private string notificationError;
    /// <summary>
    /// Holds the text of any exception thrown while read sets up the subscription.
    /// </summary>
    private string eString;
    //发送目标物体
    private GameObject onClick;
    //标志位
    public string flag = string.Empty;
    /// <summary>
    /// flag and flagFront hold "", "afterward" or "forward". flagFront is passed to cueShiftFront
    /// on each physics step, and only cueShiftAnim and its coroutines change it.
    /// </summary>
    public string flagFront = string.Empty;

    private float second = 2.0f;
    private float clickTime;
    //球杆平滑度
    private float rotateTime = 0.1f;
    //球杆速度
    private List<float> power;
    //通信状态
    private bool initialize;
    //扫描状态
    private bool onScan;
    private float average = 2.2f;
    //蓝牙返回数据
    private Vector3 averageBle = Vector3.zero;
    private Vector3 total = Vector3.zero;
    private Vector3 startVect3 = Vector3.zero;
    private Vector3 totalVect3 = Vector3.zero;
    /// <summary>
    /// beforeHit, hit and afterHit form a three-sample window of acceleration magnitudes.
    /// bleControl shifts this window by one on every sample and fires when the middle sample is a
    /// peak.
    /// </summary>
    private float beforeHit;
    private float hit;
    private float afterHit;
    private float averageNum;
    private int count;
    private float direction;
    private bool directionBool;
    private float shift;
    private float shiftBefore;
    /// <summary>
    /// Countdown in seconds before FixedUpdate acts on the current flag. It is set to 0.5 when
    /// afterward turns into forward, and to 0.35 when the animation cycle ends.
    /// </summary>
    private float directionTime = 0.35f;
    private bool start;

    private List<float> x_list = new List<float>();
    private List<float> y_list = new List<float>();
    private List<float> z_list = new List<float>();

    private int interval;
    private bool animBool;
    /// <summary>
    /// Counts calibration samples in orient1: below 50 the samples are summed, at 50 the averages
    /// are taken, and above 50 detection runs.
    /// </summary>
    private int index;
    /// <summary>
    /// Count consecutive samples in which that axis deviated most from rest. The first counter to
    /// reach 5 locks its axis for orient2.
    /// </summary>
    private int flag_x;
    private int flag_y;
    private int flag_z;
    private float x_sum;
    private float y_sum;
    private float z_sum;
    private float x_average;
    private float y_average;
    private float z_average;

    private string log = string.Empty;
    /// <summary>
    /// Signed deviation from rest of the first sample orient2 received; later samples are compared
    /// with it by sign.
    /// </summary>
    private double before;


    /// <summary>
    /// The collections are created before Initialize, because its success callback starts the scan
    /// that appends to addressList.
    /// </summary>
    void Start()
    {
        addressList = new List<string>();
        serviceUUIDList = new Dictionary<string, string>();
        data = new byte[1024];
        Initialize();
        onClick = GameFactory.GetInstance().onClickObj;
        power = new List<float>();
    }

    void Update()
    {
        // Nothing connects or subscribes unless the cue input mode is 1; bleControl applies the
        // same gate.
        if (GameFactory.GetInstance().useCue != 1) {
            return;
        }
        //检索匹配
        if (addressList.Count > 0)
        {
            if (!connected)
            {
                // Only the first queued address is tried. Connect sets connected before any
                // callback fires, so later frames skip this branch until the disconnect callback
                // clears it.
                foreach (string tempAddress in addressList)
                {
                    GameFactory.GetInstance().OnGUI += "address=" + tempAddress;
                    StopScan();
                    Connect(tempAddress);
                    break;
                }
            }
            else
            {
                // address is filled by the characteristic callback in Connect, so subscribing
                // waits until characteristics are reported. Clearing addressList afterwards stops
                // Update from calling read again while the list stays empty.
                if (!(address.Equals(string.Empty)))
                {
                    read(address);
                    addressList.Clear();
                }
            }
        }
    }

    public void Initialize()
    {
        // On success, scanning starts at once. On error, the interface is de-initialized and the
        // tips model is marked as having no Bluetooth.
        BluetoothLEHardwareInterface.Initialize(true, false, () =>
        {
            initialize = true;
            GameFactory.GetInstance().OnGUI += "4-";
            OnScan();
        }, (error) =>
        {
            initialize = false;
            BluetoothLEHardwareInterface.FinishDeInitialize();
            GameFactory.GetInstance().OnGUI += "1-" + error + "-";
            GameFactory.GetInstance().tipsModel.blueLE = false;
        });
    }

    public void OnScan()
    {
        // Each discovery appends its address without a duplicate check, so the same device can be
        // queued more than once.
        BluetoothLEHardwareInterface.ScanForPeripheralsWithServices(null, (address, name) =>
        {
            //设备搜索回调
            GameFactory.GetInstance().OnGUI += "5-";
            AddPeripheral(name, address);
            onScan = true;
        }, (address, name, rssi, advertisingInfo) =>
        {

        }, scanBool);
    }

    private void AddPeripheral(string name, string address)
    {
        addressList.Add(address);
    }


    /// <summary>
    /// connected is set before the asynchronous connect, so Update does not start a second attempt
    /// on the next frame.
    /// </summary>
    public void Connect(string Address)
    {
        connected = true;

        BluetoothLEHardwareInterface.ConnectToPeripheral(Address, (address) =>
        {
            GameFactory.GetInstance().tipsModel.blueLE = true;
        }, (address, serviceUUID) =>
        {

        }, (address, serviceUUID, characteristicUUID) =>
        {
            // Storing the address here, not in the connect callback, is what lets Update call
            // read. Only the first characteristic reported for each service is kept.
            this.address = address;
            if (!serviceUUIDList.ContainsKey(serviceUUID))
            {
                serviceUUIDList.Add(serviceUUID, characteristicUUID);
            }
        }, (disconnectAddress) =>
        {
            // Disconnect resets all connection state, so Update can connect again once a new
            // address is queued.
            GameFactory.GetInstance().tipsModel.blueLE = false;
            onScan = false;
            addressList.Clear();
            address = string.Empty;
            connected = false;
        });
    }

    public string read(string Address)
    {
        string readValue = string.Empty;
        try
        {
            int temp = 0;
            // Walks to the last key in enumeration order and takes its service and characteristic;
            // the two assignments below then set both UUIDs to fixed values before subscribing.
            foreach (string key in serviceUUIDList.Keys)
            {
                temp++;
                if (temp == serviceUUIDList.Count)
                {
                    serviceUUID = key;
                    characteristicUUID = serviceUUIDList[key];
                }
            }
            serviceUUID = "6e400001-b5a3-f393-e0a9-e50e24dcca9e";
            characteristicUUID = "6e400003-b5a3-f393-e0a9-e50e24dcca9e";
            BluetoothLEHardwareInterface.SubscribeCharacteristic(Address, serviceUUID, characteristicUUID, (notificationAction) =>
            {
            }, (address, data) =>
            {
                float x = 0.0f;
                float y = 0.0f;
                float z = 0.0f;
                int o = 0;
                // An empty payload yields a zero sample, which still goes to bleControl and shifts
                // the hit window.
                if (data.Length != 0)
                {
                    // Three signed 16-bit values start at byte 1, so the payload needs at least 7
                    // bytes. Each value is scaled by 8/32768: raw 16384 gives 4.0 and raw -32768
                    // gives -8.0.
                    x = getShort(data, 1);
                    y = getShort(data, 3);
                    z = getShort(data, 5);
                    x = x * 8 / 32768;
                    y = y * 8 / 32768;
                    z = z * 8 / 32768;
                }
                try
                {
                    // o is always 0 here, so this path only ever reaches case 0 of bleControl.
                    bleControl(x, y, z, o);
                }
                catch (System.Exception e3)
                {
                    notificationError = e3.ToString();
                }
            });

        }
        catch (System.Exception e)
        {
            eString = e.ToString();
        }
        return readValue;
    }

    public void Pause(bool pause)
    {
        BluetoothLEHardwareInterface.PauseMessages(pause);
    }

    public void StopScan()
    {
        BluetoothLEHardwareInterface.StopScan();
    }

    /// <summary>
    /// Takes b[index] as the low byte and b[index+1] as the high byte. For example, 0x34, 0x12
    /// gives 0x1234 = 4660. 0xFE, 0xFF gives -2, because parse turns 0xFF into -1 and the short
    /// cast keeps the sign.
    /// </summary>
    public short getShort(byte[] b, int index)
    {
        return (short)(((parse(b[index + 1]) << 8) | parse(b[index]) & 0xff));
    }


    /// <summary>
    /// Reinterprets a byte as a signed value in -128..127; for example, 0x80 becomes -128.
    /// </summary>
    private int parse(byte b)
    {
        int temp = 0;
        if (b >= 0x80)
        {
            temp = b - 0x100;
        }
        else
        {
            temp = b;
        }
        return temp;
    }

    public void bleControl(float x, float y, float z, int o)
    {
        if (GameFactory.GetInstance().useCue != 1)
        {
            return;
        }
        if (GameFactory.GetInstance().playerType == PlayerType.Batter || GameFactory.GetInstance().playerType == PlayerType.Free)
        {
            playModeName = GameFactory.GetInstance().playMode.ToString();
            if (GameFactory.GetInstance().playMode == PlayMode.StrikeBall && GameFactory.GetInstance().cueObj.activeSelf)
            {
                switch (o)
                {
                    case 0:
                        // Case 0 runs only after FixedUpdate has counted beforeHitTime up to one
                        // second, so a new strike cannot fire straight after the reset below.
                        if (GameFactory.GetInstance().beforeHitTime >= 1.0f) {
                            // The newest sample's magnitude, e.g. (3, 0, 4) gives 5.
                            afterHit = Mathf.Sqrt(x * x + y * y + z * z);
                            float threshold = GameFactory.GetInstance().strikeTemp_0;
                            float strikeValue = GameFactory.GetInstance().strikeValue_0;
                            // Club type 1 switches to the second threshold and offset pair. Novice
                            // mode then replaces only the threshold with 1.6 and keeps the club's
                            // strikeValue.
                            if (GameFactory.GetInstance().clubType == 1) {
                                threshold = GameFactory.GetInstance().strikeTemp_1;
                                strikeValue = GameFactory.GetInstance().strikeValue_1;
                            }
                            float power = 60;
                            if (GameFactory.GetInstance().isNovice)
                            {
                                threshold = 1.6f;
                            }
                            // Fires when the middle sample reaches the threshold and is larger
                            // than both neighbours. For example, magnitudes 1.0, 3.0, 2.0 with
                            // threshold 2.5 strike with hit 3.0 once the 2.0 arrives.
                            if (hit >= threshold && hit > beforeHit && hit > afterHit && averageNum >= 0)
                            {
                                // The clamp caps the force at cueMaxForce * (16 - strikeValue).
                                if (hit > 16f)
                                {
                                    hit = 16;
                                }
                                flag = string.Empty;
                                if (GameFactory.GetInstance().isNovice)
                                {
                                    // In novice mode a strike is sent only during the seventh
                                    // course step, but the window is reset either way.
                                    if (NoviceCourse.instance.noviceType == NoviceCourseType.Seventh) {
                                        onClick.GetComponent<OnClick>().strike(Config.cueMaxForce * (hit - strikeValue));
                                    }
                                }
                                else 
                                {
                                    onClick.GetComponent<OnClick>().strike(Config.cueMaxForce * (hit - strikeValue));
                                }
                                // Zeroing the window and beforeHitTime blocks another strike until
                                // a full second of StrikeBall physics steps has passed.
                                beforeHit = 0;
                                hit = 0;
                                afterHit = 0;
                                GameFactory.GetInstance().beforeHitTime = 0;
                            }
                            // Shifts the window: the middle sample becomes the previous one, and
                            // the newest becomes the middle one for the next call.
                            beforeHit = hit;
                            hit = afterHit;
                        }
                        break;
                    case 1:
                        break;
                    case 4:
                        break;
                    case 8:
                        break;
                }
            }
        }
    }

    private void FixedUpdate()
    {
        // Accumulates up to one second at the fixed step; bleControl uses this as its re-arm
        // timer.
        if (GameFactory.GetInstance().beforeHitTime < 1.0f && GameFactory.GetInstance().playMode == PlayMode.StrikeBall) {
            GameFactory.GetInstance().beforeHitTime += Time.fixedDeltaTime;
        }
        if (GameFactory.GetInstance().playMode == PlayMode.StrikeBall && GameFactory.GetInstance().cueObj.activeSelf && GameFactory.GetInstance().isReadHit)
        {
            // flag is pushed to InitGame before this method changes it, so a change shows up one
            // step later.
            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cueShift(flag);
            // The states cycle like this. afterward waits 0.35 s, then becomes forward with a 0.5
            // s wait. forward then clears flag and starts cueShiftAnim. While flag is empty
            // neither branch fires, until waitCueShiftAnim1 sets afterward again.
            if (directionTime > 0)
            {
                directionTime -= Time.deltaTime;
            }
            else if (flag.Equals("forward"))
            {
                flag = string.Empty;
                cueShiftAnim();
            }
            else if (flag.Equals("afterward"))
            {
                flag = "forward";
                directionTime = 0.5f;
            }
            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cueShiftFront(flagFront);
        }
    }

    /// <summary>
    /// Runs flagFront through afterward for 0.15 s and forward for 0.3 s, then clears it. The last
    /// coroutine restarts the flag cycle only if the mode is still StrikeBall.
    /// </summary>
    public void cueShiftAnim()
    {
        flagFront = "afterward";
        StartCoroutine(waitCueShiftAnim(0.15f));
    }

    IEnumerator waitCueShiftAnim(float time)
    {
        yield return new WaitForSeconds(time);
        flagFront = "forward";
        StartCoroutine(waitCueShiftAnim1(0.3f));
    }

    IEnumerator waitCueShiftAnim1(float time)
    {
        yield return new WaitForSeconds(time);
        flagFront = string.Empty;
        if (GameFactory.GetInstance().playMode == PlayMode.StrikeBall) {
            flag = "afterward";
            directionTime = 0.35f;
        }
    }

    /// <summary>
    /// Appends info as one line to the file formed by joining path and name with a double slash,
    /// creating the file if it does not exist.
    /// </summary>
    private void CreateFile(string path, string name, string info)
    {
        StreamWriter sw;
        FileInfo file = new FileInfo(path + "//" + name);
        if (!file.Exists)
        {
            sw = file.CreateText();
        }
        else
        {
            sw = file.AppendText();
        }
        sw.WriteLine(info);
        sw.Close();
        sw.Dispose();
    }
    /// <summary>
    /// The first 50 calls sum the samples. The 51st only computes the averages and drops its own
    /// sample. Later calls look for a sample that moves more than 0.1 from rest on all three axes;
    /// the axis with the strictly largest deviation has its counter raised and the other two reset,
    /// and exact ties raise none. Once a counter reaches 5, the counting branch closes for good and
    /// every later sample of that axis goes to orient2. Always returns an empty string.
    /// </summary>
    public string orient1(double x, double y, double z)
    {
        if (index == 50)
        {
            index++;
            x_average = x_sum / 50;
            y_average = y_sum / 50;
            z_average = z_sum / 50;
        }
        else if (index < 50)
        {
            index++;
            x_sum += (float)x;
            y_sum += (float)y;
            z_sum += (float)z;
        }
        else if (index > 50)
        {
            if (flag_x < 5 && flag_y < 5 && flag_z < 5)
            {
                if (Mathf.Abs((float)x - x_average) > 0.1 && Mathf.Abs((float)y - y_average) > 0.1 && Mathf.Abs((float)z - z_average) > 0.1)
                {
                    if (Mathf.Abs((float)x - x_average) > Mathf.Abs((float)y - y_average) && Mathf.Abs((float)x - x_average) > Mathf.Abs((float)z - z_average))
                    {
                        flag_x++;
                        flag_y = 0;
                        flag_z = 0;
                    }
                    else if (Mathf.Abs((float)y - y_average) > Mathf.Abs((float)x - x_average) && Mathf.Abs((float)y - y_average) > Mathf.Abs((float)z - z_average))
                    {
                        flag_y++;
                        flag_x = 0;
                        flag_z = 0;
                    }
                    else if (Mathf.Abs((float)z - z_average) > Mathf.Abs((float)x - x_average) && Mathf.Abs((float)z - z_average) > Mathf.Abs((float)y - y_average))
                    {
                        flag_z++;
                        flag_x = 0;
                        flag_y = 0;
                    }
                }
            }
            else if (flag_x == 5)
            {
                orient2(x);
            }
            else if (flag_y == 5)
            {
                orient2(y);
            }
            else if (flag_z == 5)
            {
                orient2(z);
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// The first call stores the signed deviation from rest in before. Each later call sets flag to
    /// afterward when the deviation has the same sign, and to forward otherwise, including a
    /// deviation of exactly zero. For example, with rest 0.2, a first value of 0.5 stores 0.3; then
    /// 0.6 gives afterward and -0.1 gives forward. A zero deviation on the first call leaves before
    /// at 0, so the next call stores again.
    /// </summary>
    public void orient2(double x)
    {
        // x is the locked axis's value, measured against that axis's resting average.
        double rest = flag_y == 5 ? y_average : flag_z == 5 ? z_average : x_average;
        if (before == 0)
        {
            before = x - rest;
        }
        else if (before * (x - rest) > 0)
        {
            if (flag.Equals(string.Empty) || flag.Equals("forward"))
            {
                flag = "afterward";
            }
        }
        else
        {
            if (flag.Equals(string.Empty) || flag.Equals("afterward"))
            {
                flag = "forward";
            }
        }
    }
}
