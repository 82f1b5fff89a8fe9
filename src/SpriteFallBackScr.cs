using UnityEngine;

public class SpriteFallBackScr : MonoBehaviour
{
}
