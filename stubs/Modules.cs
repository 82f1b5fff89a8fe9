// Stand-in for Unity's scene modules that the scripts touch: Transform, Camera, Screen, Cursor, GUI,
// textures, audio, and the physics types. Nothing is drawn, played or simulated: each keeps the
// state the host can read instead (what an AudioSource played, what GUI drew last).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        Transform parentTransform;

        /// <summary>
        /// The parent's position plus the local one: the stand-in ignores parent rotation and scale.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            gameObject.RefreshTree();
        }

        public void Translate(Vector3 translation)
        {
            localPosition += translation;
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 1920; }
        }

        public static int height
        {
            get { return 1080; }
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class GUI
    {
        public static int depth;

        /// <summary>
        /// What the last DrawTexture call drew, for the host to read.
        /// </summary>
        public static Texture LastDrawn;

        public static void DrawTexture(Rect position, Texture image)
        {
            LastDrawn = image;
        }
    }

    /// <summary>
    /// An orthographic camera looking down +Z: 2 x orthographicSize world units fill Screen.height.
    /// </summary>
    public class Camera : Behaviour
    {
        public bool orthographic;

        public float orthographicSize = 5;

        public static Camera main
        {
            get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); }
        }

        float PixelsPerUnit
        {
            get { return Screen.height / (2 * orthographicSize); }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 fromCamera = position - transform.position;
            return new Vector3(fromCamera.x * PixelsPerUnit + Screen.width / 2f, fromCamera.y * PixelsPerUnit + Screen.height / 2f, fromCamera.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 fromCentre = new Vector3((position.x - Screen.width / 2f) / PixelsPerUnit, (position.y - Screen.height / 2f) / PixelsPerUnit, position.z);
            return transform.position + fromCentre;
        }
    }

    public class Texture : Object
    {
    }

    /// <summary>
    /// A blank placeholder: the stand-in holds no pixels.
    /// </summary>
    public class Texture2D : Texture
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool loop;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// Every clip started by Play or PlayOneShot, in order, for the host to read.
        /// </summary>
        public readonly List<AudioClip> Played = new List<AudioClip>();

        public void Play()
        {
            isPlaying = true;
            Played.Add(clip);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Played.Add(oneShot);
        }
    }

    [System.Flags]
    public enum RigidbodyConstraints
    {
        FreezePosition = 14,
        FreezeRotation = 112,
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;

        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class CapsuleCollider : Collider
    {
    }

    /// <summary>
    /// What the host hands to OnCollisionEnter: the object that was hit.
    /// </summary>
    public class Collision
    {
        public GameObject gameObject { get; }

        public Collision(GameObject other)
        {
            gameObject = other;
        }
    }

    public struct RaycastHit
    {
    }
}
