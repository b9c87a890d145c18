// Stand-in for InControl's InputManager: the pads that the host has attached. None is attached
// unless the host attaches one.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace InControl
{
    public static class InputManager
    {
        static readonly List<InputDevice> devices = new List<InputDevice>();

        public static ReadOnlyCollection<InputDevice> Devices { get; } = devices.AsReadOnly();

        /// <summary>The attached pad with the latest input (the first attached while none has had
        /// any), or a device named "None" while no pad is attached.</summary>
        public static InputDevice ActiveDevice
        {
            get
            {
                InputDevice active = null;
                foreach (InputDevice device in devices)
                    if (active == null || device.lastInput > active.lastInput) active = device;
                return active ?? InputDevice.Null;
            }
        }

        /// <summary>The host's side: plugs a pad in.</summary>
        public static void AttachDevice(InputDevice device)
        {
            if (device != null && !devices.Contains(device)) devices.Add(device);
        }

        internal static void Reset() { devices.Clear(); }
    }
}
