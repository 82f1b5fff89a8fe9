// Stand-in for 2D Toolkit's sprite animator: no sprites are drawn; the clip being played is kept for
// the host to read, and each clip lasts one frame, ended by the animator's next Update.
using UnityEngine;

public class tk2dSpriteAnimationClip
{
    public string name;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

    public tk2dSpriteAnimationClip CurrentClip { get; private set; }

    public bool Playing { get; private set; }

    int startFrame;

    public void Play(string name)
    {
        CurrentClip = new tk2dSpriteAnimationClip { name = name };
        Playing = true;
        startFrame = Time.frameCount;
    }

    void Update()
    {
        if (Playing && Time.frameCount > startFrame)
        {
            Playing = false;
            AnimationCompleted?.Invoke(this, CurrentClip);
        }
    }
}
