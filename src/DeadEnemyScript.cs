using UnityEngine;

public class DeadEnemyScript : MonoBehaviour
{
    public int CapForXP;
    public int GivenEXP;
    public bool Defeated;
}
