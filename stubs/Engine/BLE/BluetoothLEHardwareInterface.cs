// Stand-in for the BLE plug-in's BluetoothLEHardwareInterface, with no radio: one cue device (Cue,
// the Nordic UART service: RX write, TX notify) is in reach and found by every scan. Callbacks run on
// the main thread as the plug-in's do; a connection comes up on the next frame, like the real one. The
// host types the cue's motion samples (Swing): each goes out as a notification packet as the cue's
// firmware sends it.
using System;
using UnityEngine;

public static class BluetoothLEHardwareInterface
{
    const string Service = "6e400001-b5a3-f393-e0a9-e50e24dcca9e";
    static readonly string[] Characteristics = { "6e400002-b5a3-f393-e0a9-e50e24dcca9e", "6e400003-b5a3-f393-e0a9-e50e24dcca9e" };

    /// <summary>The cue device: its address and advertised name.</summary>
    public const string Cue = "AA:BB:CC:DD:EE:FF", CueName = "Nordic_BPS";

    static bool initialized, paused;
    static Action<string, string> found;
    static string linked, pending;
    static Action<string, byte[]> onNotify;

    public static void Initialize(bool asCentral, bool asPeripheral, Action action, Action<string> errorAction)
    {
        initialized = true;
        if (action != null) action();
    }

    public static void FinishDeInitialize()
    {
        initialized = false;
        found = null;
        linked = pending = null;
        onNotify = null;
    }

    /// <summary>Reports the cue.</summary>
    public static void ScanForPeripheralsWithServices(string[] serviceUUIDs, Action<string, string> action, Action<string, string, int, byte[]> actionAdvertisingInfo, bool rssiOnly)
    {
        if (!initialized) return;
        found = action;
        if (found != null) found(Cue, CueName);
    }

    public static void StopScan() { found = null; }

    public static void ConnectToPeripheral(string name, Action<string> connectAction, Action<string, string> serviceAction, Action<string, string, string> characteristicAction, Action<string> disconnectAction)
    {
        if (!initialized) return;
        pending = name;
        Engine.Post(() =>
        {
            if (!initialized || pending != name || name != Cue) return;
            pending = null;
            linked = name;
            if (connectAction != null) connectAction(name);
            if (serviceAction != null) serviceAction(name, Service);
            if (characteristicAction != null) foreach (string c in Characteristics) characteristicAction(name, Service, c);
        });
    }

    public static void SubscribeCharacteristic(string name, string service, string characteristic, Action<string> notificationAction, Action<string, byte[]> action)
    {
        if (linked != name || !string.Equals(service, Service, StringComparison.OrdinalIgnoreCase)
            || !string.Equals(characteristic, Characteristics[1], StringComparison.OrdinalIgnoreCase)) return;
        onNotify = action;
        if (notificationAction != null) notificationAction(characteristic);
    }

    public static void PauseMessages(bool isPaused) { paused = isPaused; }

    /// <summary>Host: the cue's motion sensor reads x, y, z (in g, ±8): the cue notifies the packet on its TX characteristic (byte 0 left 0, then each axis a little-endian short of 4096 a g); false when nobody is subscribed.</summary>
    public static bool Swing(float x, float y, float z)
    {
        if (linked == null || onNotify == null || paused) return false;
        byte[] data = new byte[7];
        float[] g = { x, y, z };
        for (int i = 0; i < 3; i++)
        {
            short v = (short)Math.Clamp(Math.Round(g[i] * 4096), short.MinValue, short.MaxValue);
            data[1 + 2 * i] = (byte)v;
            data[2 + 2 * i] = (byte)(v >> 8);
        }
        onNotify(linked, data);
        return true;
    }
}
