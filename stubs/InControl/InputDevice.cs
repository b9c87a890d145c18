// Stand-in for InControl's input devices and their controls: a pad that the host attaches through
// InputManager and whose controls the host sets frame by frame. Each control holds one value from 0
// to 1; a stick is four such halves.
using UnityEngine;
using System.Collections.Generic;

namespace InControl
{
    /// <summary>The controls of a pad, each one a value from 0 to 1, and what a device binding names.</summary>
    public enum InputControlType
    {
        Action1, Action2, Action3, Action4,
        DPadUp, DPadDown, DPadLeft, DPadRight,
        LeftBumper, RightBumper, LeftTrigger, RightTrigger,
        LeftStickLeft, LeftStickRight, LeftStickUp, LeftStickDown,
        RightStickLeft, RightStickRight, RightStickUp, RightStickDown,
        Menu
    }

    public class InputControl
    {
        /// <summary>Beyond this a control, an action or a binding counts as pressed.</summary>
        internal const float PressPoint = 0.5f;

        float value, before;
        int changedAt = -1;

        internal float Value => value;

        /// <summary>The value during the frame before the current one. The host sets values between
        /// frames, so a value set after frame N is first read in frame N + 1.</summary>
        internal float Previous
        {
            get
            {
                int since = Engine.frame - changedAt;
                return since == 0 || since == 1 ? before : value;
            }
        }

        internal void Set(float newValue)
        {
            if (changedAt != Engine.frame)
            {
                before = value;
                changedAt = Engine.frame;
            }
            value = Mathf.Clamp01(newValue);
        }

        public bool IsPressed => value > PressPoint;
        public bool WasPressed => IsPressed && !(Previous > PressPoint);

        public static implicit operator bool(InputControl control) { return control.IsPressed; }
        public static implicit operator float(InputControl control) { return control.value; }
    }

    public class InputDevice
    {
        /// <summary>What InputManager.ActiveDevice answers while no pad is attached: named "None",
        /// every control at rest.</summary>
        internal static readonly InputDevice Null = new InputDevice("None");

        readonly Dictionary<InputControlType, InputControl> controls = new Dictionary<InputControlType, InputControl>();

        /// <summary>Order of the latest input, for InputManager.ActiveDevice.</summary>
        internal long lastInput;
        static long inputCount;

        /// <summary>A pad for the host to attach; the name tells its family ("XBox 360 Controller",
        /// "PlayStation 4 Controller", ...).</summary>
        public InputDevice(string name)
        {
            Name = name;
            foreach (InputControlType type in System.Enum.GetValues(typeof(InputControlType))) controls[type] = new InputControl();
        }

        public string Name { get; }

        /// <summary>The host's side: sets a control to a value from 0 to 1, read from the next frame on.</summary>
        public void SetControl(InputControlType type, float value)
        {
            if (value > 0f) lastInput = ++inputCount;
            controls[type].Set(value);
        }

        internal InputControl GetControl(InputControlType type) { return controls[type]; }

        public InputControl Action1 => controls[InputControlType.Action1];
        public InputControl Action2 => controls[InputControlType.Action2];
        public InputControl Action3 => controls[InputControlType.Action3];
        public InputControl Action4 => controls[InputControlType.Action4];
        public InputControl DPadUp => controls[InputControlType.DPadUp];
        public InputControl DPadDown => controls[InputControlType.DPadDown];
        public InputControl DPadLeft => controls[InputControlType.DPadLeft];
        public InputControl DPadRight => controls[InputControlType.DPadRight];
        public InputControl LeftBumper => controls[InputControlType.LeftBumper];
        public InputControl RightBumper => controls[InputControlType.RightBumper];
        public InputControl LeftTrigger => controls[InputControlType.LeftTrigger];
        public InputControl RightTrigger => controls[InputControlType.RightTrigger];

        /// <summary>From -1 (left, down) to 1 (right, up).</summary>
        public float LeftStickX => Axis(InputControlType.LeftStickLeft, InputControlType.LeftStickRight);
        public float LeftStickY => Axis(InputControlType.LeftStickDown, InputControlType.LeftStickUp);
        public float RightStickX => Axis(InputControlType.RightStickLeft, InputControlType.RightStickRight);
        public float RightStickY => Axis(InputControlType.RightStickDown, InputControlType.RightStickUp);

        public bool MenuWasPressed => controls[InputControlType.Menu].WasPressed;

        float Axis(InputControlType negative, InputControlType positive) { return controls[positive].Value - controls[negative].Value; }
    }
}
