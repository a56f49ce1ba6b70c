// Stand-in for the Unity engine's XR input: the headset's controllers, connected by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine.XR
{
    [Flags]
    public enum InputDeviceCharacteristics : uint
    {
        None = 0,
        Controller = 64,
        Left = 256,
        Right = 512
    }

    public struct InputFeatureUsage<T>
    {
        public string name;

        public InputFeatureUsage(string usageName)
        {
            name = usageName;
        }
    }

    public static class CommonUsages
    {
        public static InputFeatureUsage<float> trigger = new InputFeatureUsage<float>("Trigger");
        public static InputFeatureUsage<float> grip = new InputFeatureUsage<float>("Grip");
    }

    public struct InputDevice
    {
        internal class Device
        {
            public InputDeviceCharacteristics characteristics;
            public bool connected = true;
            public readonly Dictionary<string, float> values = new Dictionary<string, float>();
        }

        internal Device device;

        // False for a default device and for a disconnected one.
        public bool isValid => device != null && device.connected;

        // Only a value that the controller has reported can be read.
        public bool TryGetFeatureValue(InputFeatureUsage<float> usage, out float value)
        {
            value = 0f;
            return isValid && device.values.TryGetValue(usage.name, out value);
        }

        // For the host: the controller reports a value.
        public void SetFeatureValue(InputFeatureUsage<float> usage, float value)
        {
            device.values[usage.name] = value;
        }
    }

    public static class InputDevices
    {
        static readonly List<InputDevice> connected = new List<InputDevice>();

        // The connected devices that have all the asked characteristics.
        public static void GetDevicesWithCharacteristics(InputDeviceCharacteristics desiredCharacteristics, List<InputDevice> inputDevices)
        {
            inputDevices.Clear();
            inputDevices.AddRange(connected.FindAll(d => (d.device.characteristics & desiredCharacteristics) == desiredCharacteristics));
        }

        // For the host: a controller connects or disconnects.
        public static InputDevice Connect(InputDeviceCharacteristics characteristics)
        {
            InputDevice device = new InputDevice { device = new InputDevice.Device { characteristics = characteristics } };
            connected.Add(device);
            return device;
        }

        public static void Disconnect(InputDevice device)
        {
            device.device.connected = false;
            connected.Remove(device);
        }
    }
}
