using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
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
        GameObject data = Engine.Inactive("Data Manager", "Data Manager");
        data.AddComponent<PlayerInput>();
        data.SetActive(true);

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

        Assert.Equal("Space", listener.RetrieveDefaultInputDisplayViaIndexM(2, Modes.Keyboard, 0));
        Assert.Equal("ButtonSouth", listener.RetrieveDefaultInputDisplayViaIndexM(2, Modes.Controller, 0));
        Assert.Equal("W", listener.RetrieveDefaultInputDisplayViaIndexM(0, Modes.Keyboard, 1));
        Assert.Equal("RightArrow", listener.RetrieveDefaultInputDisplayViaIndexM(1, Modes.Keyboard, 4));
        Assert.Equal("LeftStick/right", listener.RetrieveDefaultInputDisplayViaIndexM(0, Modes.Controller, 4));
    }
}
