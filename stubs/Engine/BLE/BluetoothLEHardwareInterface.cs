// Stand-in for the BLE plug-in's BluetoothLEHardwareInterface, with no radio: the peripherals are
// simulated from outside (the host): SimulateDevice makes one visible (or gone), SimulateNotify sends
// a notification packet from the connected one. Each simulated peripheral offers the Nordic UART
// service (RX write, TX notify). Callbacks run on the main thread as the plug-in's do; a connection
// comes up on the next frame, like the real one, so a disconnect asked for before that finds no link.
// The disconnect callback given last is the one told when the link drops, as in the plug-in.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class BluetoothLEHardwareInterface
{
    const string Service = "6e400001-b5a3-f393-e0a9-e50e24dcca9e";
    static readonly string[] Characteristics = { "6e400002-b5a3-f393-e0a9-e50e24dcca9e", "6e400003-b5a3-f393-e0a9-e50e24dcca9e" };

    static readonly Dictionary<string, string> visible = new Dictionary<string, string>();
    static bool initialized, paused;
    static Action<string, string> found;
    static string linked;
    static Action<string> onDisconnect;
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
        linked = null;
        onNotify = null;
    }

    /// <summary>Reports every visible peripheral, then each one that shows up until StopScan.</summary>
    public static void ScanForPeripheralsWithServices(string[] serviceUUIDs, Action<string, string> action, Action<string, string, int, byte[]> actionAdvertisingInfo, bool rssiOnly)
    {
        if (!initialized) return;
        found = action;
        foreach (KeyValuePair<string, string> d in new List<KeyValuePair<string, string>>(visible))
            if (found != null) found(d.Key, d.Value);
    }

    public static void StopScan() { found = null; }

    public static void ConnectToPeripheral(string name, Action<string> connectAction, Action<string, string> serviceAction, Action<string, string, string> characteristicAction, Action<string> disconnectAction)
    {
        if (!initialized) return;
        onDisconnect = disconnectAction;
        Engine.Post(() =>
        {
            if (!initialized || !visible.ContainsKey(name)) return;
            linked = name;
            if (connectAction != null) connectAction(name);
            if (serviceAction != null) serviceAction(name, Service);
            if (characteristicAction != null) foreach (string c in Characteristics) characteristicAction(name, Service, c);
        });
    }

    public static void DisconnectPeripheral(string name, Action<string> action)
    {
        onDisconnect = action;
        if (linked == name) Drop();
    }

    public static void SubscribeCharacteristic(string name, string service, string characteristic, Action<string> notificationAction, Action<string, byte[]> action)
    {
        if (linked != name || !string.Equals(service, Service, StringComparison.OrdinalIgnoreCase)
            || !string.Equals(characteristic, Characteristics[1], StringComparison.OrdinalIgnoreCase)) return;
        onNotify = action;
        if (notificationAction != null) notificationAction(characteristic);
    }

    public static void PauseMessages(bool isPaused) { paused = isPaused; }

    /// <summary>Host: makes a peripheral visible (a scan in progress reports it), or gone when name is null.</summary>
    public static void SimulateDevice(string address, string name)
    {
        if (name == null)
        {
            visible.Remove(address);
            if (linked == address) Drop();
            return;
        }
        visible[address] = name;
        if (initialized && found != null) found(address, name);
    }

    /// <summary>Host: the connected peripheral notifies data on its TX characteristic; false when nobody is subscribed.</summary>
    public static bool SimulateNotify(byte[] data)
    {
        if (linked == null || onNotify == null || paused) return false;
        onNotify(linked, data);
        return true;
    }

    static void Drop()
    {
        string address = linked;
        linked = null;
        onNotify = null;
        if (onDisconnect != null) onDisconnect(address);
    }
}
