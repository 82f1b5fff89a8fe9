/*
 * Builds a map or journal with PlayerJournalManagerScr and JournalResizerScr, then holds keys or
 * moves gamepad sticks for whole seconds of frames and checks the scale, the pan offsets, the
 * manager's CameraOffset and the looped zoom sound.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;
using Types = JournalResizerScr.ObjectTypes;

public class JournalResizerTests
{
    /// <summary>
    /// The camera and listener come first, and every field is set while the map is inactive so it
    /// is in place on activation. The one frame afterwards lets start-up run.
    /// </summary>
    static JournalResizerScr Build(Types type, bool orthographic = true, bool album = false)
    {
        Engine.MainCamera(orthographic);
        Engine.Listener();
        GameObject map = Engine.Inactive("Map");
        PlayerJournalManagerScr manager = map.AddComponent<PlayerJournalManagerScr>();
        for (int i = 0; i < 5; i++)
        {
            // Sounds are named by index, so a played name such as "Sound 3" identifies which entry
            // the resizer chose.
            manager.Sounds.Add(new AudioClipsBuilder { Clip = new AudioClip { name = "Sound " + i } });
        }
        if (album)
        {
            map.AddComponent<SaveAlbumManagerSCr>();
        }
        JournalResizerScr resizer = map.AddComponent<JournalResizerScr>();
        resizer.ObjtType = type;
        resizer.BaseCamerSizer = 5;
        resizer.MaxSizer = 2;
        resizer.ZoomInSizerMult = 2;
        resizer.ZoomInSizerMult3D = 0.8f;
        resizer.ZoomInSpeed = 30;
        resizer.AutoZoomOutSpeed = 30;
        resizer.MaxOffsetX = 3;
        resizer.MaxOffsetY = 2;
        resizer.OffsetDetectX = 0.1f;
        resizer.OffsetDetectY = 0.1f;
        resizer.OffsetModdingSpeed = 2;
        map.SetActive(true);
        Engine.Frames(1);
        return resizer;
    }

    static float Scale(JournalResizerScr resizer)
    {
        return resizer.transform.localScale.x;
    }

    [Fact]
    public void AMapZoomsWithTheKeysPansWithinTheZoomedRangeAndAutoZoomsBackToTheCentre()
    {
        Engine.NewScene();
        JournalResizerScr resizer = Build(Types.Map);
        PlayerJournalManagerScr manager = resizer.GetComponent<PlayerJournalManagerScr>();

        // Holding d before any zoom is expected to leave OffsetX at 0, since panning only works
        // within the zoomed range.
        Engine.Hold("d", 10);
        Assert.Equal(0, resizer.OffsetX);

        Engine.Key("q").Press();
        // Sixty frames at 1/60 is one second of q, after which the scale is expected to sit at
        // MaxSizer 2.
        Engine.Frames(60);
        Assert.Equal(2, Scale(resizer), 3);
        AudioSource secondary = GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>();
        Assert.Equal(new[] { "Sound 3" }, secondary.Played.ConvertAll(c => c.name));
        Assert.True(secondary.loop && secondary.isPlaying);
        Engine.Key("q").Release();

        Engine.Hold("d", 120);
        Engine.Hold("s", 30);
        // The pan is expected to end at MaxOffsetX 3 with the sign opposite to d. Holding s brings
        // OffsetY to 1, inside MaxOffsetY 2.
        Assert.Equal(-3, resizer.OffsetX, 3);
        Assert.Equal(1, resizer.OffsetY, 3);
        Engine.Near(new Vector3(-3, 1, 0), manager.CameraOffset);

        Engine.Hold("enter", 10);
        // Ten frames of enter zoom part of the way out, and the offset is expected to shrink
        // toward the centre along with the scale.
        Assert.InRange(Scale(resizer), 1.2f, 1.9f);
        Assert.InRange(resizer.OffsetX, -2.9f, -0.2f);

        resizer.MakeAutoZoomOutM();
        Engine.Frames(60);
        Assert.Equal(1, Scale(resizer), 3);
        Assert.Equal(0, resizer.OffsetX, 5);
        Assert.Equal(0, resizer.OffsetY, 5);
        Engine.Near(Vector3.zero, manager.CameraOffset);
    }

    [Fact]
    public void OnAGamepadTheRightStickZoomsAndHoldsThePanUpright()
    {
        Engine.NewScene();
        JournalResizerScr resizer = Build(Types.Map);
        Gamepad pad = InputSystem.AddDevice<Gamepad>();

        pad.rightStick.Set(new Vector2(0, 1));
        pad.leftStick.Set(new Vector2(0, 1));
        Engine.Frames(60);
        Assert.Equal(2, Scale(resizer), 3);
        // While the right stick zooms, the left stick's pan is expected to stay at 0. Once the
        // right stick is released, half a second of left stick pans OffsetY to -1.
        Assert.Equal(0, resizer.OffsetY);

        pad.rightStick.Set(Vector2.zero);
        Engine.Frames(30);
        Assert.Equal(-1, resizer.OffsetY, 2);
    }

    [Fact]
    public void AJournalNeverPansSideways()
    {
        Engine.NewScene();
        JournalResizerScr resizer = Build(Types.Journal);
        PlayerJournalManagerScr manager = resizer.GetComponent<PlayerJournalManagerScr>();

        Engine.Hold("q", 60);
        Engine.Key("w").Press();
        // W is left pressed while a is held, so a sideways pan and a vertical pan are both
        // requested, and only the vertical one is expected.
        Engine.Hold("a", 30);

        Assert.Equal(0, resizer.OffsetX);
        Assert.Equal(0, manager.CameraOffset.x);
        Assert.Equal(-1, manager.CameraOffset.y, 2);
    }

    [Fact]
    public void TheSizeShrinksInTheFinaleFollowsTheCameraIn3DAndStaysFixedInASaveAlbum()
    {
        Engine.NewScene("Finale");
        // The Finale level is expected to size the map to 0.44, a perspective camera to zoom only
        // to ZoomInSizerMult3D, and a SaveAlbumManagerSCr to keep the scale at 1.
        Assert.Equal(0.44f, Scale(Build(Types.Map)), 3);

        Engine.NewScene();
        JournalResizerScr perspective = Build(Types.Map, orthographic: false);
        Engine.Hold("q", 30);
        Assert.Equal(0.8f, Scale(perspective), 3);

        Engine.NewScene();
        JournalResizerScr album = Build(Types.Map, album: true);
        Engine.Hold("q", 30);
        Assert.Equal(1, Scale(album), 3);
    }
}
