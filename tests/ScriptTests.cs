/*
 * Tests several scene scripts. Each script is built from inactive objects whose fields are set
 * before activation, then driven through Engine.Frames, SendMessage calls for mouse, collision and
 * trigger events, and PlayerPrefs. What each script changed is read back from the engine types:
 * transform positions, the clip a tk2dSpriteAnimator plays, the clips an AudioSource played, the
 * texture GUI drew last and the objects handed to ObjectPool. Every frame lasts 1/60 second, so
 * sixty frames make one second of script time.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class JoystickTests
{
    static Joystick_Restrict Build()
    {
        Engine.MainCamera();
        // The back and the knob both start at x 1, one unit right of the camera, and the knob is
        // expected to rest there.
        new GameObject("Joystick Back").transform.position = new Vector3(1, 0, 0);
        GameObject knob = Engine.Inactive("Joystick");
        knob.transform.position = new Vector3(1, 0, 0);
        Joystick_Restrict stick = knob.AddComponent<Joystick_Restrict>();
        knob.SetActive(true);
        Engine.Frames(1);
        // OnMouseDown is sent only after the first frame, so the script has started before the
        // drag begins.
        knob.SendMessage("OnMouseDown");
        return stick;
    }

    static void DragTo(Joystick_Restrict stick, float x, float y)
    {
        // The camera sits at x 0, y 0 with size 5, so 1080 / 10 gives 108 pixels per unit. For
        // example, x 0.6 lands at 0.6 × 108 + 960 = 1024.8, and y 0 lands at 540.
        Vector3 screen = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
        UnityEngine.InputSystem.Mouse.current.position.Set(new Vector2(screen.x, screen.y));
        stick.gameObject.SendMessage("OnMouseDrag");
        Engine.Frames(1);
    }

    [Fact]
    public void DraggingKeepsTheKnobWithinTheRadiusAndReleaseSnapsItBack()
    {
        Engine.NewScene();
        Joystick_Restrict stick = Build();

        DragTo(stick, 0.6f, 0);
        // x 0.6 is 0.4 left of the centre at 1 and within reach, so the knob follows exactly and
        // Left is set.
        Engine.Near(new Vector3(0.6f, 0, 0), stick.transform.position);
        Assert.True(stick.Left);

        DragTo(stick, 3, 0);
        // x 3 is 2 units right of the centre. The knob stops at 1.5, half a unit out, and Left
        // clears as Right is set.
        Engine.Near(new Vector3(1.5f, 0, 0), stick.transform.position);
        Assert.True(stick.Right);
        Assert.False(stick.Left);

        stick.gameObject.SendMessage("OnMouseUp");
        Engine.Frames(1);
        // After OnMouseUp and one frame, the knob is back on the centre at 1.
        Engine.Near(new Vector3(1, 0, 0), stick.transform.position);
        Assert.False(stick.Right);
    }

    [Fact]
    public void DraggingFarOutLocksTheKnobAtTheCentreUntilRelease()
    {
        Engine.NewScene();
        Joystick_Restrict stick = Build();

        // x 5 is 4 units out and is expected to lock dragging. Later drags leave the knob at the
        // centre until OnMouseUp clears the lock, without a fresh OnMouseDown.
        DragTo(stick, 5, 0);
        Assert.False(stick.CanDrag);
        DragTo(stick, 1.3f, 0);
        Engine.Near(new Vector3(1, 0, 0), stick.transform.position);

        stick.gameObject.SendMessage("OnMouseUp");
        DragTo(stick, 1.3f, 0);
        Assert.True(stick.CanDrag);
        Engine.Near(new Vector3(1.3f, 0, 0), stick.transform.position);
    }
}

public class JumpScareTests
{
    [Fact]
    public void FramesCycleTheSoundPlaysOnceAndTheScareIsRecycled()
    {
        Engine.NewScene();
        AudioSource secondary = Engine.MainCamera();
        GameObject scare = Engine.Inactive("Jump Scare");
        JumpScareFabScr fab = scare.AddComponent<JumpScareFabScr>();
        // Values are read by position. The timing checks expect the third value, 1.2, to be how
        // long the scare lasts, and the fourth, 0.25, to be the time between images.
        foreach (float value in new[] { 0, 0, 1.2f, 0.25f })
        {
            fab.Values.Add(new FloatsBuilder { ParamValue = value });
        }
        Texture2D[] images = { new Texture2D { name = "1" }, new Texture2D { name = "2" }, new Texture2D { name = "3" }, new Texture2D { name = "4" } };
        fab.JumpScares.Add(new JumpScareBuilder { ScareImages = images });
        fab.ScareSounds.Add(new AudioClipsBuilder { Clip = new AudioClip { name = "Scream" } });
        // start is taken before activation, so the elapsed time is counted from the frame the
        // scare begins.
        float start = Time.time;
        scare.SetActive(true);

        List<string> shown = new List<string>();
        float lastChange = start;
        // The five-second bound ends the loop even if the scare never finishes. Only changes of
        // the drawn texture are recorded.
        while (scare.activeSelf && Time.time < start + 5)
        {
            Engine.Frames(1);
            if (scare.activeSelf && (shown.Count == 0 || GUI.LastDrawn.name != shown[shown.Count - 1]))
            {
                // Each change must come at least 0.25 after the previous one. The small slack
                // covers sums of 1/60 frame times that fall just short.
                Assert.True(shown.Count == 0 || Time.time - lastChange >= 0.25f - 1e-4f);
                lastChange = Time.time;
                shown.Add(GUI.LastDrawn.name);
            }
        }

        // Changes at 0, 0.25, 0.5, 0.75 and 1.0 all fit within 1.2 seconds, so the four images
        // cycle and the first returns as the fifth.
        Assert.Equal(new[] { "1", "2", "3", "4", "1" }, shown);
        Assert.Equal(new[] { "Scream" }, secondary.Played.ConvertAll(c => c.name));
        Assert.InRange(Time.time - start, 1.2f, 1.25f);
        Assert.Contains(scare.transform, ObjectPool.Pooled);
    }
}

public class JumpButtonTests
{
    [Fact]
    public void JumpingLastsUntilJumpTimeOrRelease()
    {
        Engine.NewScene();
        GameObject button = Engine.Inactive("Jump");
        tk2dSpriteAnimator animator = button.AddComponent<tk2dSpriteAnimator>();
        Jump_Button jump = button.AddComponent<Jump_Button>();
        // Jump_Time 0.5 is 30 frames, so the button is still jumping 27 frames after the press and
        // has stopped by 33.
        jump.Jump_Time = 0.5f;
        button.SetActive(true);
        Engine.Frames(1);

        button.SendMessage("OnMouseDown");
        Assert.Equal("Button Down", animator.CurrentClip.name);
        Engine.Frames(27);
        Assert.True(jump.Jumping);
        Engine.Frames(6);
        Assert.False(jump.Jumping);
        button.SendMessage("OnMouseUp");
        Assert.Equal("Button Up", animator.CurrentClip.name);

        // A second press released after only 5 frames is expected to end the jump at once, before
        // Jump_Time runs out.
        button.SendMessage("OnMouseDown");
        Engine.Frames(5);
        button.SendMessage("OnMouseUp");
        Assert.False(jump.Jumping);
    }
}

public class JungleMazeTests
{
    static JungleMazeBlockManager Build(DialogScript dialog)
    {
        GameObject grass = Engine.Inactive("Grass");
        // The grass's fall-back script starts disabled so the test can see the path opening turn
        // it on.
        grass.AddComponent<SpriteFallBackScr>().enabled = false;
        grass.SetActive(true);
        GameObject built = Engine.Inactive("Jungle Maze Block");
        JungleMazeBlockManager manager = built.AddComponent<JungleMazeBlockManager>();
        manager.CheckPref = new PrefsBuilderScript { PrefName = "JunglePathOpen", PrefValue = 1 };
        manager.TransistObjt = new GameObject("Transit");
        manager.GrassObjt = grass;
        manager.Dialogger = dialog;
        manager.FallDialogNumber = 3;
        manager.FallingSound = new AudioClip { name = "Fall" };
        built.SetActive(true);
        Engine.Frames(1);
        return manager;
    }

    [Fact]
    public void ThePathOpensWhenTheDialogueReachesFallDialogNumber()
    {
        Engine.NewScene();
        AudioSource secondary = Engine.MainCamera();
        GameObject talker = Engine.Inactive("Dialog");
        DialogScript dialog = talker.AddComponent<DialogScript>();
        // The dialogue starts disabled so it stays put until the test sets CurrentDialog by hand.
        dialog.enabled = false;
        talker.SetActive(true);
        JungleMazeBlockManager manager = Build(dialog);
        Assert.False(manager.TransistObjt.activeSelf);

        dialog.enabled = true;
        dialog.CurrentDialog = 2;
        // Dialogue 2 is short of FallDialogNumber 3, so the block is expected to be Talking with
        // the path still closed.
        Engine.Frames(2);
        Assert.Equal(JungleMazeBlockManager.Staters.Talking, manager.CurrState);
        Assert.False(manager.TransistObjt.activeSelf);

        dialog.CurrentDialog = 3;
        // Reaching 3 opens the path within one frame: Transit shown, the grass fall-back enabled,
        // Fall played on the camera's AudioSource and the manager disabled.
        Engine.Frames(1);
        Assert.Equal(JungleMazeBlockManager.Staters.Done, manager.CurrState);
        Assert.True(manager.TransistObjt.activeSelf);
        Assert.True(manager.GrassObjt.GetComponent<SpriteFallBackScr>().enabled);
        Assert.Equal("Fall", secondary.Played[0].name);
        Assert.False(manager.enabled);
    }

    [Fact]
    public void ThePathIsOpenAtStartWhenThePrefIsSet()
    {
        Engine.NewScene();
        // The pref matches CheckPref's name and value and is set before Build activates the block,
        // so the path is open from the start and the grass is hidden rather than falling.
        PlayerPrefs.SetInt("JunglePathOpen", 1);
        JungleMazeBlockManager manager = Build(new GameObject("Dialog").AddComponent<DialogScript>());

        Assert.True(manager.TransistObjt.activeSelf);
        Assert.False(manager.GrassObjt.activeSelf);
        Assert.Equal(JungleMazeBlockManager.Staters.Done, manager.CurrState);
        Assert.False(manager.enabled);
    }
}

public class KamikaseDeathTests
{
    static KamikaseDeathScript Build(float playerX, bool realEnemy, int playerLevel, Explore_Movement.Player_States state)
    {
        // The helpers below find the player by this name, and its x decides which side of the
        // enemy at x 0 it stands on.
        GameObject player = Engine.Inactive("Main Character(Clone)", "Player");
        player.transform.position = new Vector3(playerX, 0, 0);
        player.AddComponent<Explore_Movement>().Over_State = state;
        player.AddComponent<PlayerExperienceTracker>().PlayerLevel = playerLevel;
        player.SetActive(true);
        GameObject enemy = Engine.Inactive("Kamikase");
        enemy.AddComponent<Rigidbody>().velocity = new Vector3(0, -2, 0);
        enemy.AddComponent<BoxCollider>();
        enemy.AddComponent<CapsuleCollider>();
        enemy.AddComponent<AudioSource>();
        enemy.AddComponent<tk2dSpriteAnimator>();
        // DeadEnemyScript starts disabled with a cap of 5 and 40 XP. The tests check whether
        // KamikaseDeathScript pays the XP itself or hands off by enabling this script.
        DeadEnemyScript dead = enemy.AddComponent<DeadEnemyScript>();
        dead.CapForXP = 5;
        dead.GivenEXP = 40;
        dead.enabled = false;
        KamikaseDeathScript death = enemy.AddComponent<KamikaseDeathScript>();
        death.RealEnemy = realEnemy;
        death.Defeated = true;
        death.DeathLeft = "Death Left";
        death.DeathRight = "Death Right";
        death.DeathSound = new AudioClip { name = "Death" };
        enemy.SetActive(true);
        return death;
    }

    static PlayerExperienceTracker Experience()
    {
        return GameObject.Find("Main Character(Clone)").GetComponent<PlayerExperienceTracker>();
    }

    static Explore_Movement Movement()
    {
        return GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>();
    }

    [Theory]
    [InlineData(2, "Death Right")]
    [InlineData(-2, "Death Left")]
    public void TheEnemyDiesTowardThePlayerGivesXPAndLetsThePlayerExploreAfterTheClip(float playerX, string clip)
    {
        Engine.NewScene();
        KamikaseDeathScript death = Build(playerX, true, 3, Explore_Movement.Player_States.Fighting);

        // The first frame plays the death clip facing the player, plays Death, pays 40 XP to both
        // counters, disables the capsule and stops the body, while the player keeps Fighting.
        Engine.Frames(1);
        Assert.Equal(clip, death.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
        Assert.Equal("Death", death.GetComponent<AudioSource>().Played[0].name);
        Assert.Equal(40, Experience().LevelEXP);
        Assert.Equal(40, Experience().TotalEXP);
        Assert.False(death.GetComponent<CapsuleCollider>().enabled);
        Engine.Near(Vector3.zero, death.GetComponent<Rigidbody>().velocity);
        Assert.Equal(Explore_Movement.Player_States.Fighting, Movement().Over_State);

        // tk2dSpriteAnimator ends a clip on its next Update here, so the second frame completes
        // the death clip and frees the player to explore. The third frame disables the script.
        Engine.Frames(1);
        Assert.Equal(Explore_Movement.Player_States.Exploring, Movement().Over_State);
        Engine.Frames(1);
        Assert.False(death.enabled);
    }

    [Fact]
    public void NoXPAtTheCapAndATossedPlayerIsLeftAlone()
    {
        Engine.NewScene();
        // Level 5 equals CapForXP 5, so no XP is expected, and a Tossed player is not set back to
        // Exploring.
        KamikaseDeathScript death = Build(2, true, 5, Explore_Movement.Player_States.Tossed);

        Engine.Frames(3);

        Assert.Equal(0, Experience().TotalEXP);
        Assert.Equal(Explore_Movement.Player_States.Tossed, Movement().Over_State);
        Assert.True(death.enabled);
    }

    [Fact]
    public void ANonRealEnemyHandsItsDefeatToDeadEnemyScript()
    {
        Engine.NewScene();
        // With RealEnemy false, the defeat is expected to pass to DeadEnemyScript, which becomes
        // enabled and Defeated, and no XP is paid here.
        KamikaseDeathScript death = Build(2, false, 3, Explore_Movement.Player_States.Fighting);

        Engine.Frames(2);

        Assert.True(death.GetComponent<DeadEnemyScript>().Defeated);
        Assert.True(death.GetComponent<DeadEnemyScript>().enabled);
        Assert.Equal(0, Experience().TotalEXP);
        Assert.Equal(Explore_Movement.Player_States.Exploring, Movement().Over_State);
    }
}

public class KeepAtParentZeroTests
{
    [Fact]
    public void TheChildSitsAtItsParentsOrigin()
    {
        Engine.NewScene();
        GameObject parent = new GameObject("Parent");
        parent.transform.position = new Vector3(3, 2, 0);
        GameObject child = Engine.Inactive("Child");
        // The child is parented before localPosition is set, so the offset (1, -1, 0.5) is
        // relative to the parent at (3, 2, 0).
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = new Vector3(1, -1, 0.5f);
        child.AddComponent<KeepAtParentZero>();
        child.SetActive(true);

        Engine.Frames(1);

        // After one frame the child's local position is expected to be zero, which puts it at the
        // parent's world position.
        Engine.Near(Vector3.zero, child.transform.localPosition);
        Engine.Near(new Vector3(3, 2, 0), child.transform.position);
    }
}

public class KillerSalsaTests
{
    static KillerSalsaScr Build()
    {
        GameObject salsa = Engine.Inactive("Killer Salsa");
        KillerSalsaScr killer = salsa.AddComponent<KillerSalsaScr>();
        killer.RiseSpeed = 1;
        killer.AfterKillTime = 1;
        killer.CurrState = KillerSalsaScr.Staters.Rising;
        salsa.SetActive(true);
        return killer;
    }

    static Collider Body(string tag)
    {
        GameObject body = Engine.Inactive("Body", tag);
        body.AddComponent<PlayerHeatlhScript>().CurrentHealth = 100;
        Collider collider = body.AddComponent<CapsuleCollider>();
        body.SetActive(true);
        return collider;
    }

    [Fact]
    public void ARisingHazardKillsThePlayerRisesForAfterKillTimeThenStops()
    {
        Engine.NewScene();
        // With CameraCountdownVal set, the hazard is expected to stay on. The last test shows it
        // turning itself off when no countdown pref exists.
        PlayerPrefs.SetFloat("CameraCountdownVal", 30);
        KillerSalsaScr killer = Build();
        Collider player = Body("Player");

        Engine.Frames(60);
        // Sixty frames at RiseSpeed 1 is one second of rising, so y reaches 1.
        Assert.Equal(1, killer.transform.position.y, 2);
        killer.gameObject.SendMessage("OnTriggerStay", player);
        Assert.Equal(0, player.GetComponent<PlayerHeatlhScript>().CurrentHealth);
        Assert.Equal(KillerSalsaScr.Staters.Killed, killer.CurrState);

        Engine.Frames(62);
        Assert.Equal(KillerSalsaScr.Staters.Stopped, killer.CurrState);
        // AfterKillTime 1 lets it rise about one more unit after the kill, to y 2, before it
        // stops. 62 frames leave slack beyond that second.
        Assert.Equal(2, killer.transform.position.y, 1);
        float stoppedAt = killer.transform.position.y;
        Engine.Frames(30);
        // Once Stopped, thirty more frames must not move it at all.
        Assert.Equal(stoppedAt, killer.transform.position.y);
    }

    [Fact]
    public void ANonPlayerIsIgnored()
    {
        Engine.NewScene();
        PlayerPrefs.SetFloat("CameraCountdownVal", 30);
        KillerSalsaScr killer = Build();
        Collider other = Body("Untagged");

        // The untagged body keeps 100 health, and the hazard keeps Rising.
        killer.gameObject.SendMessage("OnTriggerStay", other);

        Assert.Equal(100, other.GetComponent<PlayerHeatlhScript>().CurrentHealth);
        Assert.Equal(KillerSalsaScr.Staters.Rising, killer.CurrState);
    }

    [Fact]
    public void TheHazardTurnsItselfOffWhenTheCountdownRanOutUndone()
    {
        Engine.NewScene();
        // Build activates the object, so finding it inactive means the hazard turned itself off.
        // CameraCountdownDone 1 keeps it on.
        Assert.False(Build().gameObject.activeSelf);

        Engine.NewScene();
        PlayerPrefs.SetInt("CameraCountdownDone", 1);
        Assert.True(Build().gameObject.activeSelf);
    }
}
