using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the engine's part for the tests: a fresh scene, objects built inactive and then
/// activated as a scene load does, frames, and input on the stand-in devices.
/// </summary>
static class Engine
{
    public static void NewScene(string level = "Test")
    {
        Application.LoadLevel(level);
        PlayerPrefs.DeleteAll();
        foreach (Gamepad pad in InputSystem.devices.OfType<Gamepad>().ToArray())
        {
            InputSystem.RemoveDevice(pad);
        }
        foreach (KeyControl key in Keyboard.current.allKeys)
        {
            key.Release();
        }
        Frames(1);
    }

    public static GameObject Inactive(string name, string tag = "Untagged")
    {
        GameObject built = new GameObject(name) { tag = tag };
        built.SetActive(false);
        return built;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame(1 / 60f);
        }
    }

    public static KeyControl Key(string name)
    {
        return (KeyControl)Keyboard.current[name];
    }

    public static NewInputListenerTaltezoScr Listener()
    {
        GameObject holder = Inactive("Input Listener");
        NewInputListenerTaltezoScr listener = holder.AddComponent<NewInputListenerTaltezoScr>();
        holder.SetActive(true);
        return listener;
    }
}
