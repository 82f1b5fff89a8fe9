using UnityEngine;

public class KeyBindingCanvasManagerScr : MonoBehaviour
{
    public enum ControlModes
    {
        Keyboard,
        Controller
    }
}
