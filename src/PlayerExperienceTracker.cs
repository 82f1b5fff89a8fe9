using UnityEngine;

public class PlayerExperienceTracker : MonoBehaviour
{
    public int PlayerLevel;
    public int LevelEXP;
    public int TotalEXP;
}
