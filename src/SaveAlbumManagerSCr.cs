using UnityEngine;

/// <summary>
/// Marks a save album: JournalResizerScr keeps the size of an object that has one fixed.
/// </summary>
public class SaveAlbumManagerSCr : MonoBehaviour
{
}
