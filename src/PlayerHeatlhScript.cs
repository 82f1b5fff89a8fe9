using UnityEngine;

public class PlayerHeatlhScript : MonoBehaviour
{
    public int CurrentHealth;
}
