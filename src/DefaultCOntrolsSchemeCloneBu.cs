using UnityEngine.InputSystem;

/// <summary>
/// The input actions of the game, shaped like the class Unity generates from an input actions
/// asset, with the "CustomMap" map built in code. The action order is the listener's 0 to 24
/// numbering. Movement actions hold a keyboard 2DVector composite at binding 0 (parts 1 to 4: up,
/// down, left, right) and a gamepad one at binding 5 (parts 6 to 9); buttons hold the keyboard
/// binding at 0 and the gamepad binding at 1.
/// </summary>
public class DefaultCOntrolsSchemeCloneBu
{
    public InputActionAsset asset { get; }

    static readonly string[,] MovementAxes =
    {
        { "PrimaryMovementAxis", "w", "s", "a", "d", "leftStick" },
        { "SecondaryMovementAxis", "upArrow", "downArrow", "leftArrow", "rightArrow", "rightStick" },
    };

    static readonly string[,] Buttons =
    {
        { "Jump", "space", "buttonSouth" },
        { "Accept", "enter", "buttonSouth" },
        { "CombatJump", "space", "buttonSouth" },
        { "Interact", "e", "buttonWest" },
        { "Sword", "j", "buttonWest" },
        { "Back", "escape", "buttonEast" },
        { "Hammer", "k", "buttonEast" },
        { "CallHUDPotion", "q", "buttonNorth" },
        { "Slingshot", "l", "buttonNorth" },
        { "Elizabeth", "r", "leftTrigger" },
        { "Shield", "f", "rightTrigger" },
        { "Light", "t", "leftShoulder" },
        { "Rush1", "1", "leftShoulder" },
        { "Rush2", "2", "rightShoulder" },
        { "Bribe", "b", "select" },
        { "Inventory", "i", "select" },
        { "Pause", "p", "start" },
        { "Interact2", "x", "buttonWest" },
        { "Jump2", "c", "buttonSouth" },
        { "Back2", "backspace", "buttonEast" },
        { "Accept2", "z", "buttonSouth" },
        { "WalkHoldKey", "leftShift", "rightShoulder" },
        { "CombatPotion", "v", "dpad/down" },
    };

    public DefaultCOntrolsSchemeCloneBu()
    {
        asset = new InputActionAsset();
        InputActionMap Map = asset.AddActionMap("CustomMap");
        string[] Parts = { "Up", "Down", "Left", "Right" };

        for (int i = 0; i < MovementAxes.GetLength(0); i++)
        {
            InputAction Axis = Map.AddAction(MovementAxes[i, 0], InputActionType.PassThrough);
            InputAction.CompositeSyntax Keys = Axis.AddCompositeBinding("2DVector");
            for (int p = 0; p < Parts.Length; p++)
            {
                Keys.With(Parts[p], "<Keyboard>/" + MovementAxes[i, 1 + p]);
            }
            InputAction.CompositeSyntax Stick = Axis.AddCompositeBinding("2DVector");
            for (int p = 0; p < Parts.Length; p++)
            {
                Stick.With(Parts[p], "<Gamepad>/" + MovementAxes[i, 5] + "/" + Parts[p].ToLower());
            }
        }
        for (int i = 0; i < Buttons.GetLength(0); i++)
        {
            InputAction Button = Map.AddAction(Buttons[i, 0], InputActionType.Button);
            Button.AddBinding("<Keyboard>/" + Buttons[i, 1]);
            Button.AddBinding("<Gamepad>/" + Buttons[i, 2]);
        }
        CustomMap = new CustomMapActions(Map);
    }

    public CustomMapActions CustomMap { get; }

    public void Enable()
    {
        asset.Enable();
    }

    public struct CustomMapActions
    {
        readonly InputActionMap Map;

        public CustomMapActions(InputActionMap Map)
        {
            this.Map = Map;
        }

        public InputAction PrimaryMovementAxis => Map.actions[0];
        public InputAction SecondaryMovementAxis => Map.actions[1];
        public InputAction Jump => Map.actions[2];
        public InputAction Accept => Map.actions[3];
        public InputAction CombatJump => Map.actions[4];
        public InputAction Interact => Map.actions[5];
        public InputAction Sword => Map.actions[6];
        public InputAction Back => Map.actions[7];
        public InputAction Hammer => Map.actions[8];
        public InputAction CallHUDPotion => Map.actions[9];
        public InputAction Slingshot => Map.actions[10];
        public InputAction Elizabeth => Map.actions[11];
        public InputAction Shield => Map.actions[12];
        public InputAction Light => Map.actions[13];
        public InputAction Rush1 => Map.actions[14];
        public InputAction Rush2 => Map.actions[15];
        public InputAction Bribe => Map.actions[16];
        public InputAction Inventory => Map.actions[17];
        public InputAction Pause => Map.actions[18];
        public InputAction Interact2 => Map.actions[19];
        public InputAction Jump2 => Map.actions[20];
        public InputAction Back2 => Map.actions[21];
        public InputAction Accept2 => Map.actions[22];
        public InputAction WalkHoldKey => Map.actions[23];
        public InputAction CombatPotion => Map.actions[24];

        public InputActionMap Get()
        {
            return Map;
        }
    }
}
