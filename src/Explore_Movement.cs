using UnityEngine;

public class Explore_Movement : MonoBehaviour
{
    public enum InputType
    {
        MouseAndKey,
        PcController
    }

    /// <summary>
    /// Fighting is the state the player is in while an enemy dies; Tossed is left alone until it ends.
    /// </summary>
    public enum Player_States
    {
        Exploring,
        Fighting,
        Tossed
    }

    public Player_States Over_State;
}
