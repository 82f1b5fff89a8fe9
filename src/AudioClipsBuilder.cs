using UnityEngine;

[System.Serializable]
public class AudioClipsBuilder
{
    public AudioClip Clip;
}
