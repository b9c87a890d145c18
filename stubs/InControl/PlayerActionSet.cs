// Stand-in for InControl's player actions: a set of named actions, each bound to keys of the
// engine's Input and to controls of a pad, with default bindings, Reset to them, and Save and Load of
// the bindings as text. Keys count only while no pad is attached (the game tells the player that
// "keyboard control is disabled because of gamepad").
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;

namespace InControl
{
    public abstract class PlayerActionSet
    {
        readonly List<PlayerAction> actions = new List<PlayerAction>();

        protected PlayerActionSet() { Actions = actions.AsReadOnly(); }

        /// <summary>In the order they were created.</summary>
        public ReadOnlyCollection<PlayerAction> Actions { get; }

        /// <summary>The pad that the device bindings read; while null, InputManager.ActiveDevice.</summary>
        public InputDevice Device { get; set; }

        internal InputDevice PadDevice => Device ?? InputManager.ActiveDevice;

        protected PlayerAction CreatePlayerAction(string name)
        {
            var action = new PlayerAction(name, this);
            actions.Add(action);
            return action;
        }

        /// <summary>Y (up minus down) is never read by the game, so only the X pair is kept.</summary>
        protected PlayerTwoAxisAction CreateTwoAxisPlayerAction(PlayerAction negativeX, PlayerAction positiveX, PlayerAction negativeY, PlayerAction positiveY)
        {
            return new PlayerTwoAxisAction(negativeX, positiveX);
        }

        /// <summary>Every action back to its default bindings.</summary>
        public void Reset()
        {
            foreach (PlayerAction action in actions) action.SetBindings(action.defaults);
        }

        /// <summary>One line per action: its name, '=', then its bindings joined by ';', each one
        /// "Key:KeyCode" or "Pad:InputControlType" (for example "Turbo=Key:LeftShift;Pad:Action1").</summary>
        public string Save()
        {
            var sb = new StringBuilder();
            foreach (PlayerAction action in actions)
            {
                sb.Append(action.Name).Append('=');
                for (int i = 0; i < action.Bindings.Count; i++)
                    sb.Append(i > 0 ? ";" : "").Append(action.Bindings[i].SaveText());
                sb.Append('\n');
            }
            return sb.ToString();
        }

        /// <summary>Reads what Save wrote: each line naming an action of this set replaces that
        /// action's bindings; other lines and unreadable bindings are skipped.</summary>
        public void Load(string data)
        {
            if (data == null) return;
            foreach (string line in data.Split('\n'))
            {
                int eq = line.IndexOf('=');
                if (eq < 0) continue;
                string name = line.Substring(0, eq);
                PlayerAction action = actions.Find(a => a.Name == name);
                if (action == null) continue;
                var bindings = new List<BindingSource>();
                foreach (string text in line.Substring(eq + 1).Trim().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    BindingSource binding = BindingSource.Parse(text);
                    if (binding != null) bindings.Add(binding);
                }
                action.SetBindings(bindings);
            }
        }
    }

    public class PlayerAction
    {
        readonly PlayerActionSet owner;
        readonly List<BindingSource> bindings = new List<BindingSource>();
        internal readonly List<BindingSource> defaults = new List<BindingSource>();

        internal PlayerAction(string name, PlayerActionSet owner)
        {
            Name = name;
            this.owner = owner;
            Bindings = bindings.AsReadOnly();
        }

        public string Name { get; }

        /// <summary>In the order they were added.</summary>
        public ReadOnlyCollection<BindingSource> Bindings { get; }

        public void AddDefaultBinding(KeyCode key) { AddDefault(new BindingSource(key)); }
        public void AddDefaultBinding(InputControlType control) { AddDefault(new BindingSource(control)); }

        void AddDefault(BindingSource binding)
        {
            defaults.Add(binding);
            bindings.Add(binding);
        }

        internal void SetBindings(List<BindingSource> newBindings)
        {
            var copy = new List<BindingSource>(newBindings);
            bindings.Clear();
            bindings.AddRange(copy);
        }

        /// <summary>The strongest of its bindings, from 0 to 1.</summary>
        internal float Value => Strongest(false);

        float Strongest(bool previous)
        {
            float strongest = 0f;
            foreach (BindingSource binding in bindings) strongest = Math.Max(strongest, binding.Value(owner, previous));
            return strongest;
        }

        public bool IsPressed => Value > InputControl.PressPoint;
        public bool WasPressed => IsPressed && !(Strongest(true) > InputControl.PressPoint);

        public static implicit operator float(PlayerAction action) { return action.Value; }
    }

    /// <summary>Two opposite actions read as one axis. The game reads only X, so only the X pair is kept.</summary>
    public class PlayerTwoAxisAction
    {
        readonly PlayerAction negativeX, positiveX;

        internal PlayerTwoAxisAction(PlayerAction negativeX, PlayerAction positiveX)
        {
            this.negativeX = negativeX;
            this.positiveX = positiveX;
        }

        /// <summary>From -1 to 1.</summary>
        public float X => positiveX.Value - negativeX.Value;
    }

    /// <summary>A key of the engine's Input or a control of the set's pad.</summary>
    public class BindingSource
    {
        readonly KeyCode key;
        readonly InputControlType? control;

        internal BindingSource(KeyCode key)
        {
            this.key = key;
            Name = KeyName(key);
        }

        internal BindingSource(InputControlType control)
        {
            this.control = control;
            Name = control.ToString();
        }

        /// <summary>A key as words ("Left Shift", "Space", "W", "1"); a pad control as its type
        /// ("Action1", "RightTrigger", "LeftStickLeft").</summary>
        public string Name { get; }

        /// <summary>Now, or during the frame before when previous is true.</summary>
        internal float Value(PlayerActionSet set, bool previous)
        {
            if (control.HasValue)
            {
                InputControl c = set.PadDevice.GetControl(control.Value);
                return previous ? c.Previous : c.Value;
            }
            if (InputManager.Devices.Count > 0) return 0f;
            bool held = Input.GetKey(key);
            return held && !(previous && Input.GetKeyDown(key)) ? 1f : 0f;
        }

        internal string SaveText() { return control.HasValue ? "Pad:" + control.Value : "Key:" + key; }

        internal static BindingSource Parse(string text)
        {
            string[] parts = text.Trim().Split(':');
            if (parts.Length != 2) return null;
            if (parts[0] == "Key" && Enum.TryParse(parts[1], out KeyCode key) && Enum.IsDefined(typeof(KeyCode), key)) return new BindingSource(key);
            if (parts[0] == "Pad" && Enum.TryParse(parts[1], out InputControlType type) && Enum.IsDefined(typeof(InputControlType), type)) return new BindingSource(type);
            return null;
        }

        static string KeyName(KeyCode key)
        {
            string id = key.ToString();
            if (id.StartsWith("Alpha")) return id.Substring(5);
            var sb = new StringBuilder();
            for (int i = 0; i < id.Length; i++)
            {
                if (i > 0 && (char.IsUpper(id[i]) || char.IsDigit(id[i]) && !char.IsDigit(id[i - 1]))) sb.Append(' ');
                sb.Append(id[i]);
            }
            return sb.ToString();
        }
    }
}
