/*
 * Drives NewInputListenerTaltezoScr with the Engine keyboard, gamepad and text events, then checks
 * what it reports frame by frame: four-step button states, lookups by legacy button name or by
 * index, movement vectors and limiter flags, typed text, detected-input labels, and rebindings
 * saved through SetInputPrefM. Each test begins with Engine.NewScene, which clears PlayerPrefs,
 * removes every gamepad and releases every key, so no input or saved binding carries over. Input
 * set before Engine.Frames is what the listener sees during those frames, so a press followed by
 * one frame is that button's first frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Users;
using Xunit;
using States = NewInputListenerTaltezoScr.ButtonStates;
using Modes = KeyBindingCanvasManagerScr.ControlModes;

public class InputListenerTests
{
    [Fact]
    public void APressedKeyStepsJumpThroughTheFourStates()
    {
        Engine.NewScene();
        NewInputListenerTaltezoScr listener = Engine.Listener();
        List<States> seen = new List<States>();

        Engine.Key("space").Press();
        for (int i = 0; i < 4; i++)
        {
            // The key is released before the third frame, not after it, so that frame becomes the
            // release frame and the four frames trace FramePressed, Pressed, FrameReleased and
            // Unpressed.
            if (i == 2)
            {
                Engine.Key("space").Release();
            }
            Engine.Frames(1);
            seen.Add(listener.JumpState);
        }

        Assert.Equal(new[] { States.FramePressed, States.Pressed, States.FrameReleased, States.Unpressed }, seen);
    }

    [Fact]
    public void AHeldKeyboardButtonStaysPressedAfterItsFirstFrame()
    {
        Engine.NewScene();
        NewInputListenerTaltezoScr listener = Engine.Listener();
        List<bool> down = new List<bool>();

        Engine.Key("space").Press();
        for (int i = 0; i < 4; i++)
        {
            Engine.Frames(1);
            // Index 0 answers from the space key here. Down is true on the press frame only, while
            // JumpState stays Pressed for as long as the key is held.
            down.Add(listener.CheckIfButtonDownM(0));
        }

        Assert.Equal(new[] { true, false, false, false }, down);
        Assert.Equal(States.Pressed, listener.JumpState);
    }

    [Fact]
    public void TextIsTypedOnceAfterTheAssetIsHandedOver()
    {
        Engine.NewScene();
        NewInputListenerTaltezoScr listener = Engine.Listener();
        Engine.DataManager();

        // Both hand-over calls run before any frame. Expecting a single "a" checks that a
        // character typed afterwards is not collected twice.
        listener.ReassingAssetM();
        listener.ReassingAsset2M();
        Engine.Frames(2);
        InputSystem.QueueTextEvent(Keyboard.current, 'a');
        Engine.Frames(1);

        Assert.Equal("a", listener.InputtedText);
    }

    [Fact]
    public void DefaultLabelsComeFromTheBindingOfTheModeAndPart()
    {
        Engine.NewScene();
        NewInputListenerTaltezoScr listener = Engine.Listener();

        // The arguments are an action index, a control mode and a binding part. In these cases
        // part 0 is the whole button, part 1 the up control and part 4 the right one.
        Assert.Equal("Space", listener.RetrieveDefaultInputDisplayViaIndexM(2, Modes.Keyboard, 0));
        Assert.Equal("ButtonSouth", listener.RetrieveDefaultInputDisplayViaIndexM(2, Modes.Controller, 0));
        Assert.Equal("W", listener.RetrieveDefaultInputDisplayViaIndexM(0, Modes.Keyboard, 1));
        Assert.Equal("RightArrow", listener.RetrieveDefaultInputDisplayViaIndexM(1, Modes.Keyboard, 4));
        Assert.Equal("LeftStick/right", listener.RetrieveDefaultInputDisplayViaIndexM(0, Modes.Controller, 4));
    }

    [Fact]
    public void ButtonStatesAnswerByLegacyNameAndByIndex()
    {
        Engine.NewScene();
        NewInputListenerTaltezoScr listener = Engine.Listener();

        // Q reads both as the legacy "joystick button 3" and as index 7. The steps below walk it
        // through the press frame, a held frame, the release frame and rest, checking Down,
        // Pressed, Up and Unpressed at each.
        Engine.Key("q").Press();
        Engine.Frames(1);
        Assert.True(listener.CheckIfButtonDownM("joystick button 3"));
        Assert.True(listener.CheckIfButtonPressedM(7));
        Assert.False(listener.CheckIfButtonUnpressedM("joystick button 3", 0));
        Engine.Frames(1);
        Assert.False(listener.CheckIfButtonDownM(7));
        Assert.True(listener.CheckIfButtonPressedM("joystick button 3", 0));
        Engine.Key("q").Release();
        Engine.Frames(1);
        Assert.True(listener.CheckIfButtonUpM("joystick button 3"));
        Assert.True(listener.CheckIfButtonUnpressedM(7));
        Engine.Frames(1);
        Assert.False(listener.CheckIfButtonUpM(7));
        Assert.True(listener.CheckIfButtonUnpressedM("joystick button 3"));
    }

    [Fact]
    public void TheLegacyNameTableMapsAlternativesAndAnUnknownNameReadsJump()
    {
        Engine.NewScene();
        NewInputListenerTaltezoScr listener = Engine.Listener();

        // J and 2 are held together so the second argument can be seen choosing between
        // alternatives of one legacy name: alternative 1 of "joystick button 2" is down while
        // alternative 0 is not.
        Engine.Key("j").Press();
        Engine.Key("2").Press();
        Engine.Frames(1);
        Assert.True(listener.CheckIfButtonPressedM("joystick button 2", 1));
        Assert.False(listener.CheckIfButtonPressedM("joystick button 2", 0));
        Assert.True(listener.CheckIfButtonPressedM("joystick button 5", 3));
        // An unknown name is expected to read the Jump button, so it stays false until space goes
        // down in the next frame.
        Assert.False(listener.CheckIfButtonPressedM("no such button"));

        Engine.Key("space").Press();
        Engine.Frames(1);
        Assert.True(listener.CheckIfButtonPressedM("no such button"));
        Assert.True(listener.CheckIfButtonPressedM("LT axis", 1));
    }

    [Fact]
    public void TheKeyboardPathMergesTheSecondBindingsAndTheControllerPathReadsOnlyTheFirst()
    {
        Engine.NewScene();
        NewInputListenerTaltezoScr listener = Engine.Listener();

        Engine.Key("c").Press();
        Engine.Frames(1);
        Assert.True(listener.CheckIfButtonDownM(18));
        Engine.Key("c").Release();
        // Two frames let the released key pass through FrameReleased and settle to Unpressed
        // before the gamepad is added.
        Engine.Frames(2);

        // With a gamepad connected, the listener is expected to read the controller bindings.
        // Pressing c therefore leaves JumpState Unpressed, while buttonSouth steps it as a key
        // would.
        Gamepad pad = InputSystem.AddDevice<Gamepad>();
        Engine.Key("c").Press();
        Engine.Frames(1);
        Assert.Equal(States.Unpressed, listener.JumpState);
        pad.buttonSouth.Press();
        Engine.Frames(1);
        Assert.Equal(States.FramePressed, listener.JumpState);
        Engine.Frames(1);
        Assert.Equal(States.Pressed, listener.JumpState);
        pad.buttonSouth.Release();
        // Releasing south and pushing the dpad down in the same frame checks two buttons at once.
        // CombatPotionState is expected to read Pressed already in the dpad's first frame.
        pad.dpad.Set(new Vector2(0, -1));
        Engine.Frames(1);
        Assert.Equal(States.FrameReleased, listener.JumpState);
        Assert.Equal(States.Pressed, listener.CombatPotionState);
    }

    [Fact]
    public void MovementVectorsAndLimitersFollowTheKeys()
    {
        Engine.NewScene();
        NewInputListenerTaltezoScr listener = Engine.Listener();
        // In one frame, a sets the primary vector, upArrow the secondary vector, escape the back
        // limiter and e the interact limiter.
        string[] keys = { "a", "upArrow", "escape", "e" };

        foreach (string key in keys)
        {
            Engine.Key(key).Press();
        }
        Engine.Frames(1);
        Assert.Equal(new Vector2(-1, 0), listener.PrimaryInputVector);
        Assert.Equal(new Vector2(0, 1), listener.SecondaryInputVector);
        // Here the primary (-1, 0) and the secondary (0, 1) combine to (-1, 1).
        Assert.Equal(new Vector2(-1, 1), listener.RetrieveDirectionalInputFromBothM());
        Assert.True(listener.UnversalStickLimiter && listener.UniversalBackLimiter && listener.UniversalInteractLimiter);
        Assert.False(listener.UniversalAcceptLimiter);

        foreach (string key in keys)
        {
            Engine.Key(key).Release();
        }
        Engine.Frames(1);
        Assert.Equal(Vector2.zero, listener.PrimaryInputVector);
        Assert.False(listener.UnversalStickLimiter || listener.UniversalBackLimiter || listener.UniversalInteractLimiter);
    }

    [Fact]
    public void TypedTextIsCollectedFlaggedAndEmptiedPast2000Characters()
    {
        Engine.NewScene();
        NewInputListenerTaltezoScr listener = Engine.Listener();

        foreach (char typed in "hi!")
        {
            InputSystem.QueueTextEvent(Keyboard.current, typed);
        }
        Engine.Frames(1);
        Assert.Equal("hi!", listener.InputtedText);
        // InputtedTextCheck is expected true only in the frame the text arrives, and false again
        // one frame later when nothing is typed.
        Assert.True(listener.InputtedTextCheck);
        Engine.Frames(1);
        Assert.False(listener.InputtedTextCheck);

        // If "hi!" is kept, 2000 more characters make 2003, past the 2000 limit, and the whole
        // text is expected to be emptied.
        for (int i = 0; i < 2000; i++)
        {
            InputSystem.QueueTextEvent(Keyboard.current, 'x');
        }
        Engine.Frames(1);
        Assert.Equal("", listener.InputtedText);
    }

    [Fact]
    public void DetectedInputsDropAnyKeyNameStickAndDpadDirectionsAndBecomeLabels()
    {
        Engine.NewScene();
        NewInputListenerTaltezoScr listener = Engine.Listener();

        Engine.Key("e").Press();
        Engine.Frames(1);
        // Only the e key is expected, with no any-key entry beside it. InputNameClearingM strips
        // the device prefix and leaves the label E.
        Assert.Equal(new[] { "<Keyboard>/e" }, listener.DetectedInputs);
        Assert.Equal("E", listener.InputNameClearingM(listener.DetectedInputs[0]));

        Engine.Key("e").Release();
        Gamepad pad = InputSystem.AddDevice<Gamepad>();
        // The stick and dpad directions are expected as separate entries, stick first. The label
        // keeps the stick direction once the prefix is removed.
        pad.leftStick.Set(new Vector2(-1, 0));
        pad.dpad.Set(new Vector2(0, 1));
        Engine.Frames(1);
        Assert.Equal(new[] { "<GamePad>/leftStick/Left", "<GamePad>/D-Pad/Up" }, listener.DetectedInputs);
        Assert.Equal("LeftStick/Left", listener.InputNameClearingM(listener.DetectedInputs[0]));
    }

    [Fact]
    public void LabelsTurnBackIntoBindingPaths()
    {
        Engine.NewScene();
        NewInputListenerTaltezoScr listener = Engine.Listener();

        // InputNameDirtyM turns labels back into binding paths, and the mode chooses the <Gamepad>
        // or <Keyboard> prefix, as the three cases show.
        Assert.Equal("<Gamepad>/leftStick/up", listener.InputNameDirtyM("Left Stick/Up", Modes.Controller));
        Assert.Equal("<Gamepad>/dpad/down", listener.InputNameDirtyM("D-Pad/Down", Modes.Controller));
        Assert.Equal("<Keyboard>/a", listener.InputNameDirtyM("A", Modes.Keyboard));
    }

    [Fact]
    public void ASavedRebindingIsAppliedAtBootAndClearedByRestoringTheDefaults()
    {
        Engine.NewScene();
        NewInputListenerTaltezoScr listener = Engine.Listener();
        PlayerInput player = Engine.DataManager();
        // The prefs are saved before the Key Binding Manager activates, so the checks below show
        // they are applied when it boots. Each call takes an action index, a path, a mode and a
        // part.
        listener.SetInputPrefM(2, "<Keyboard>/k", Modes.Keyboard, 0);
        listener.SetInputPrefM(0, "<Keyboard>/i", Modes.Keyboard, 1);
        listener.SetInputPrefM(0, "<Gamepad>/dpad/up", Modes.Controller, 1);
        GameObject binder = Engine.Inactive("Key Binding Manager");
        binder.AddComponent<KeyBindingManagerScr>();
        binder.SetActive(true);
        Engine.Frames(1);
        InputAction primary = listener.Inputter.CustomMap.PrimaryMovementAxis;

        Engine.Key("k").Press();
        Engine.Key("i").Press();
        Engine.Frames(1);
        Assert.Equal(States.FramePressed, listener.JumpState);
        Assert.Equal(new Vector2(0, 1), listener.PrimaryInputVector);
        // Keyboard part 1 of the primary axis is bindings[1], and controller part 1 is
        // bindings[6], five entries further on, as the paired checks after the restore show.
        Assert.Equal("<Gamepad>/dpad/up", primary.bindings[6].effectivePath);

        // After restoring the defaults and the third hand-over, the saved pref is expected to be
        // empty, every override gone and PlayerInput left with no actions.
        listener.RestoreDefaultInputsM();
        listener.ReassingAsset3M();
        Assert.Equal("", listener.InputOverridePrefStringRetrieverM(0, Modes.Keyboard, 1));
        Assert.Equal("<Keyboard>/space", listener.Inputter.CustomMap.Jump.bindings[0].effectivePath);
        Assert.Equal("<Keyboard>/w", primary.bindings[1].effectivePath);
        Assert.Equal("<Gamepad>/leftStick/up", primary.bindings[6].effectivePath);
        Assert.Null(player.actions);
    }

    [Fact]
    public void TheAssetIsHandedToTheDataManagerAndAConnectedGamepadIsPairedToTheUser()
    {
        Engine.NewScene();
        NewInputListenerTaltezoScr listener = Engine.Listener();
        PlayerInput player = Engine.DataManager();

        // Two frames pass before the check so the listener can hand its asset to the Data
        // Manager's PlayerInput.
        listener.ReassingAssetM();
        Engine.Frames(2);
        Assert.Same(listener.Inputter.asset, player.actions);

        // A gamepad added after the hand-over is expected among the devices paired to the first
        // input user.
        Gamepad pad = InputSystem.AddDevice<Gamepad>();
        Engine.Frames(1);
        Assert.Contains(pad, InputUser.all[0].pairedDevices);
    }
}
