// Stand-in for Unity's Input System package: a Keyboard and a Mouse from the start, gamepads the
// host adds, controls the host presses and moves, actions with phases, values, 2DVector composites,
// performed events and binding overrides, action maps and assets, PlayerInput, and users.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.InputSystem.Controls;
using UnityEngine.InputSystem.Users;

namespace UnityEngine.InputSystem
{
    public enum InputActionType
    {
        Value,
        Button,
        PassThrough,
    }

    public enum InputActionPhase
    {
        Disabled,
        Waiting,
        Started,
        Performed,
        Canceled,
    }

    public class InputControl
    {
        InputControl parent;

        internal readonly List<InputControl> children = new List<InputControl>();

        public string name { get; }

        public string displayName { get; }

        /// <summary>
        /// The device and the controls above this one, for example "/Gamepad/leftStick/up".
        /// </summary>
        public string path
        {
            get { return parent?.path + "/" + name; }
        }

        internal InputControl(string name)
        {
            this.name = name;
            // Display names here only capitalize the first letter of the control name, so
            // leftShift shows as LeftShift, whereas the Input System takes display names from the
            // layout, such as Left Shift.
            displayName = char.ToUpper(name[0]) + name.Substring(1);
        }

        internal T Add<T>(T child) where T : InputControl
        {
            child.parent = this;
            children.Add(child);
            return child;
        }

        internal virtual float magnitude
        {
            get { return 0; }
        }

        public bool IsActuated(float threshold = 0)
        {
            return magnitude > threshold;
        }
    }

    public class InputDevice : InputControl
    {
        List<InputControl> controls;

        internal InputDevice(string name) : base(name)
        {
        }

        public static IReadOnlyList<InputDevice> all
        {
            get { return InputSystem.devices; }
        }

        /// <summary>
        /// Every control of the device, each nested one right after its parent.
        /// </summary>
        public IReadOnlyList<InputControl> allControls
        {
            get
            {
                if (controls == null)
                {
                    controls = new List<InputControl>();
                    Flatten(children);
                }
                return controls;
            }
        }

        void Flatten(List<InputControl> level)
        {
            foreach (InputControl control in level)
            {
                controls.Add(control);
                Flatten(control.children);
            }
        }

        public InputControl this[string path]
        {
            // A path that matches no control gives null in this stub, whereas the Input System's
            // indexer throws KeyNotFoundException.
            get { return allControls.FirstOrDefault(c => string.Equals(c.path, this.path + "/" + path, StringComparison.OrdinalIgnoreCase)); }
        }

        internal override float magnitude
        {
            get { return allControls.Max(c => c.magnitude); }
        }
    }

    public class Keyboard : InputDevice
    {
        public static Keyboard current
        {
            get { return InputSystem.Current<Keyboard>(); }
        }

        public event Action<char> onTextInput;

        /// <summary>
        /// Pressed while any key is.
        /// </summary>
        public KeyControl anyKey { get; }

        public IReadOnlyList<KeyControl> allKeys { get; }

        public Keyboard() : base("Keyboard")
        {
            anyKey = Add(new KeyControl("anyKey"));
            string[] named = { "space", "enter", "escape", "backspace", "leftShift", "upArrow", "downArrow", "leftArrow", "rightArrow" };
            allKeys = "abcdefghijklmnopqrstuvwxyz0123456789".Select(c => c.ToString()).Concat(named).Select(key => Add(new KeyControl(key))).ToList();
            anyKey.read = () => allKeys.Any(k => k.isPressed) ? 1 : 0;
        }

        internal void RaiseTextInput(char character)
        {
            onTextInput?.Invoke(character);
        }
    }

    public class Mouse : InputDevice
    {
        public static Mouse current
        {
            get { return InputSystem.Current<Mouse>(); }
        }

        public Vector2Control position { get; }

        public Mouse() : base("Mouse")
        {
            // The mouse has only a position in this stub; the Input System's mouse also has
            // buttons, a scroll wheel and a delta.
            position = Add(new Vector2Control("position", false));
        }
    }

    public class Gamepad : InputDevice
    {
        public static Gamepad current
        {
            get { return InputSystem.Current<Gamepad>(); }
        }

        public ButtonControl buttonSouth { get; }
        public ButtonControl buttonEast { get; }
        public ButtonControl buttonWest { get; }
        public ButtonControl buttonNorth { get; }
        public ButtonControl leftShoulder { get; }
        public ButtonControl rightShoulder { get; }
        public ButtonControl leftTrigger { get; }
        public ButtonControl rightTrigger { get; }
        public ButtonControl startButton { get; }
        public ButtonControl selectButton { get; }
        public StickControl leftStick { get; }
        public StickControl rightStick { get; }
        public Vector2Control dpad { get; }

        public Gamepad() : base("Gamepad")
        {
            buttonSouth = Add(new ButtonControl("buttonSouth"));
            buttonEast = Add(new ButtonControl("buttonEast"));
            buttonWest = Add(new ButtonControl("buttonWest"));
            buttonNorth = Add(new ButtonControl("buttonNorth"));
            leftShoulder = Add(new ButtonControl("leftShoulder"));
            rightShoulder = Add(new ButtonControl("rightShoulder"));
            leftTrigger = Add(new ButtonControl("leftTrigger"));
            rightTrigger = Add(new ButtonControl("rightTrigger"));
            startButton = Add(new ButtonControl("start"));
            selectButton = Add(new ButtonControl("select"));
            leftStick = Add(new StickControl("leftStick"));
            rightStick = Add(new StickControl("rightStick"));
            dpad = Add(new Vector2Control("dpad", true));
        }
    }

    public static class InputSystem
    {
        static readonly List<InputDevice> connected = new List<InputDevice> { new Keyboard(), new Mouse() };

        static readonly Queue<(InputDevice, char)> typed = new Queue<(InputDevice, char)>();

        internal static readonly List<InputAction> enabledActions = new List<InputAction>();

        public static IReadOnlyList<InputDevice> devices
        {
            get { return connected; }
        }

        internal static T Current<T>() where T : InputDevice
        {
            // The current device of a type here is the one added last and never changes on input,
            // whereas the Input System also makes a device current when it receives input.
            return (T)connected.LastOrDefault(d => d is T);
        }

        public static T AddDevice<T>() where T : InputDevice, new()
        {
            T added = new T();
            connected.Add(added);
            return added;
        }

        public static void RemoveDevice(InputDevice device)
        {
            connected.Remove(device);
            InputUser.Unpair(device);
        }

        /// <summary>
        /// A typed character, raised through the keyboard's onTextInput on the next update.
        /// </summary>
        public static void QueueTextEvent(InputDevice device, char character)
        {
            typed.Enqueue((device, character));
        }

        public static void Update()
        {
            while (typed.Count > 0)
            {
                (InputDevice device, char character) = typed.Dequeue();
                (device as Keyboard)?.RaiseTextInput(character);
            }
            foreach (InputAction action in enabledActions.ToArray())
            {
                action.Update();
            }
        }

        /// <summary>
        /// The controls a binding path such as "&lt;Gamepad&gt;/leftStick/up" names, on every
        /// connected device of that layout; case is ignored.
        /// </summary>
        internal static IEnumerable<InputControl> Resolve(string bindingPath)
        {
            int close = (bindingPath ?? "").IndexOf(">/");
            if (close < 0 || bindingPath[0] != '<')
            {
                return Enumerable.Empty<InputControl>();
            }
            string layout = bindingPath.Substring(1, close - 1);
            return connected.Where(d => string.Equals(d.name, layout, StringComparison.OrdinalIgnoreCase)).Select(d => d[bindingPath.Substring(close + 2)]).Where(c => c != null);
        }
    }

    public struct InputBinding
    {
        public string name { get; internal set; }
        public string path { get; internal set; }
        public string overridePath { get; internal set; }
        public bool isComposite { get; internal set; }
        public bool isPartOfComposite { get; internal set; }

        public string effectivePath
        {
            get { return overridePath ?? path; }
        }
    }

    public class InputAction
    {
        readonly List<InputBinding> bindingList = new List<InputBinding>();

        // The value reported by the last update: a float, or a Vector2 for composites.
        object reported;

        public string name { get; }

        public InputActionType type { get; }

        public IReadOnlyList<InputBinding> bindings
        {
            get { return bindingList; }
        }

        public InputActionPhase phase { get; private set; }

        public event Action<CallbackContext> performed;

        public InputAction(string name = null, InputActionType type = InputActionType.Value)
        {
            this.name = name;
            this.type = type;
        }

        public void Enable()
        {
            if (phase == InputActionPhase.Disabled)
            {
                phase = InputActionPhase.Waiting;
                InputSystem.enabledActions.Add(this);
            }
        }

        public void Disable()
        {
            phase = InputActionPhase.Disabled;
            // Disabling here raises no canceled callback for an action in progress, unlike the
            // Input System, which cancels it.
            InputSystem.enabledActions.Remove(this);
        }

        public void AddBinding(string path)
        {
            bindingList.Add(new InputBinding { name = "", path = path });
        }

        public CompositeSyntax AddCompositeBinding(string composite)
        {
            // The composite name is stored but never read, so every composite is evaluated as a
            // 2DVector, whereas the Input System picks the composite type, such as 1DAxis, from
            // this name.
            bindingList.Add(new InputBinding { name = composite, path = composite, isComposite = true });
            return new CompositeSyntax(this);
        }

        public struct CompositeSyntax
        {
            readonly InputAction action;

            internal CompositeSyntax(InputAction action)
            {
                this.action = action;
            }

            public CompositeSyntax With(string name, string path)
            {
                action.bindingList.Add(new InputBinding { name = name, path = path, isPartOfComposite = true });
                return this;
            }
        }

        /// <summary>
        /// Points one binding at another path; null removes the override.
        /// </summary>
        public void ApplyBindingOverride(int bindingIndex, string path)
        {
            InputBinding binding = bindingList[bindingIndex];
            binding.overridePath = path;
            bindingList[bindingIndex] = binding;
        }

        public void RemoveAllBindingOverrides()
        {
            for (int i = 0; i < bindingList.Count; i++)
            {
                ApplyBindingOverride(i, null);
            }
        }

        /// <summary>
        /// Performed while a bound control is actuated (a button past its 0.5 press point), and
        /// the performed event whenever the value changed, back to zero included.
        /// </summary>
        internal void Update()
        {
            bool actuated = false;
            object value = ReadBindings(ref actuated);
            phase = actuated ? InputActionPhase.Performed : InputActionPhase.Waiting;
            // Performed is raised on every value change, for Button actions too, and a return to
            // zero raises performed here, where the Input System raises canceled instead.
            if (!value.Equals(reported ?? (value is Vector2 ? Vector2.zero : 0f)))
            {
                performed?.Invoke(new CallbackContext(value));
            }
            reported = value;
        }

        // A plain binding gives its strongest control; a 2DVector composite gives
        // (right - left, up - down) from its parts, and the strongest composite wins.
        object ReadBindings(ref bool actuated)
        {
            float strongest = 0;
            Vector2? vector = null;
            for (int i = 0; i < bindingList.Count; i++)
            {
                if (bindingList[i].isComposite)
                {
                    Dictionary<string, float> parts = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase) { { "up", 0 }, { "down", 0 }, { "left", 0 }, { "right", 0 } };
                    for (; i + 1 < bindingList.Count && bindingList[i + 1].isPartOfComposite; i++)
                    {
                        parts[bindingList[i + 1].name] = Math.Max(parts[bindingList[i + 1].name], Strongest(bindingList[i + 1].effectivePath, ref actuated));
                    }
                    Vector2 read = new Vector2(parts["right"] - parts["left"], parts["up"] - parts["down"]);
                    vector = vector == null || read.magnitude > vector.Value.magnitude ? read : vector;
                }
                else
                {
                    strongest = Math.Max(strongest, Strongest(bindingList[i].effectivePath, ref actuated));
                }
            }
            return vector ?? (object)strongest;
        }

        float Strongest(string path, ref bool actuated)
        {
            float strongest = 0;
            foreach (InputControl control in InputSystem.Resolve(path))
            {
                strongest = Math.Max(strongest, control.magnitude);
            }
            actuated |= type == InputActionType.Button ? strongest >= 0.5f : strongest > 0;
            return strongest;
        }

        public struct CallbackContext
        {
            readonly object value;

            internal CallbackContext(object value)
            {
                this.value = value;
            }

            public T ReadValue<T>() where T : struct
            {
                // A wrong T throws InvalidCastException from the unboxing here, whereas the Input
                // System throws InvalidOperationException.
                return (T)value;
            }
        }
    }

    public class InputActionMap
    {
        readonly List<InputAction> actionList = new List<InputAction>();

        public string name { get; }

        public IReadOnlyList<InputAction> actions
        {
            get { return actionList; }
        }

        public InputActionMap(string name)
        {
            this.name = name;
        }

        public InputAction AddAction(string name, InputActionType type = InputActionType.Value)
        {
            InputAction added = new InputAction(name, type);
            actionList.Add(added);
            return added;
        }

        public void Enable()
        {
            actionList.ForEach(a => a.Enable());
        }

        public void Disable()
        {
            actionList.ForEach(a => a.Disable());
        }
    }

    public class InputActionAsset : Object
    {
        readonly List<InputActionMap> maps = new List<InputActionMap>();

        public InputActionMap AddActionMap(string name)
        {
            InputActionMap added = new InputActionMap(name);
            maps.Add(added);
            return added;
        }

        public void Enable()
        {
            maps.ForEach(m => m.Enable());
        }

        public void Disable()
        {
            maps.ForEach(m => m.Disable());
        }
    }

    /// <summary>
    /// Holds the actions it is given; while enabled, it has a user paired to the keyboard.
    /// </summary>
    public class PlayerInput : MonoBehaviour
    {
        InputUser user;

        public InputActionAsset actions { get; set; }

        void OnEnable()
        {
            // Enabling pairs only the current keyboard and leaves the actions asset disabled,
            // whereas the Input System's PlayerInput enables its actions and pairs devices by
            // control scheme.
            user = InputUser.PerformPairingWithDevice(Keyboard.current);
        }

        void OnDisable()
        {
            user.UnpairDevicesAndRemoveUser();
        }
    }
}

namespace UnityEngine.InputSystem.Controls
{
    public class AxisControl : InputControl
    {
        internal Func<float> read;

        internal AxisControl(string name) : base(name)
        {
        }

        public float ReadValue()
        {
            return read();
        }

        internal override float magnitude
        {
            get { return Math.Abs(read()); }
        }
    }

    public class ButtonControl : AxisControl
    {
        float pressure;

        internal ButtonControl(string name) : base(name)
        {
            read = () => pressure;
        }

        public bool isPressed
        {
            get { return ReadValue() >= 0.5f; }
        }

        public void Press()
        {
            pressure = 1;
        }

        public void Release()
        {
            pressure = 0;
        }
    }

    public class KeyControl : ButtonControl
    {
        internal KeyControl(string name) : base(name)
        {
        }
    }

    /// <summary>
    /// A two-axis control with its x and y; sticks and the d-pad also have up, down, left and right
    /// buttons, listed after x and y as the Input System lays them out.
    /// </summary>
    public class Vector2Control : InputControl
    {
        Vector2 value;

        internal Vector2Control(string name, bool directions) : base(name)
        {
            Add(new AxisControl("x") { read = () => value.x });
            Add(new AxisControl("y") { read = () => value.y });
            if (directions)
            {
                Add(new ButtonControl("up") { read = () => Math.Max(0, value.y) });
                Add(new ButtonControl("down") { read = () => Math.Max(0, -value.y) });
                Add(new ButtonControl("left") { read = () => Math.Max(0, -value.x) });
                Add(new ButtonControl("right") { read = () => Math.Max(0, value.x) });
            }
        }

        public Vector2 ReadValue()
        {
            return value;
        }

        public void Set(Vector2 newValue)
        {
            value = newValue;
        }

        internal override float magnitude
        {
            get { return value.magnitude; }
        }
    }

    public class StickControl : Vector2Control
    {
        internal StickControl(string name) : base(name, true)
        {
        }
    }
}

namespace UnityEngine.InputSystem.Users
{
    public enum InputUserPairingOptions
    {
        None,
        ForcePlatformUserAccountSelection,
    }

    public struct InputUser
    {
        static readonly List<InputUser> users = new List<InputUser>();

        List<InputDevice> paired;

        public static IReadOnlyList<InputUser> all
        {
            get { return users; }
        }

        public bool valid
        {
            get { return paired != null && users.Contains(this); }
        }

        public IReadOnlyList<InputDevice> pairedDevices
        {
            get { return paired; }
        }

        /// <summary>
        /// An invalid user becomes a new user paired to the device; a valid one gains the device
        /// unless it has it already.
        /// </summary>
        public static InputUser PerformPairingWithDevice(InputDevice device, InputUser user = default, InputUserPairingOptions options = InputUserPairingOptions.None)
        {
            // The options argument is ignored, so ForcePlatformUserAccountSelection starts no
            // platform account selection here as it can in the Input System.
            if (!user.valid)
            {
                user = new InputUser { paired = new List<InputDevice>() };
                users.Add(user);
            }
            if (!user.paired.Contains(device))
            {
                user.paired.Add(device);
            }
            return user;
        }

        public void UnpairDevicesAndRemoveUser()
        {
            users.Remove(this);
        }

        internal static void Unpair(InputDevice device)
        {
            users.ForEach(u => u.paired.Remove(device));
        }
    }
}

// Namespaces the scripts name in a using directive and use nothing from.
namespace UnityEngine.InputSystem.HID
{
    class Unused
    {
    }
}

namespace UnityEngine.InputSystem.UI
{
    class Unused
    {
    }
}

namespace UnityEngine.UI
{
    class Unused
    {
    }
}
