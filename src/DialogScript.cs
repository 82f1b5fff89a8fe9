using UnityEngine;

public class DialogScript : MonoBehaviour
{
    public int CurrentDialog;
}
