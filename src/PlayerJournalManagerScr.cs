using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the journal or map state that JournalResizerScr reads and the camera offsets it reports.
/// </summary>
public class PlayerJournalManagerScr : MonoBehaviour
{
    public enum Staters
    {
        Holding
    }

    public Staters CurrState;

    public Vector3 CameraOffset;
    public Vector3 CameraOffset3D;

    /// <summary>
    /// Sounds[3] loops while zooming in and Sounds[4] while zooming out.
    /// </summary>
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
}
