using System.Collections.Generic;
using Xunit;
using States = NewInputListenerTaltezoScr.ButtonStates;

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
}
