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

    public static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 1e-3f, $"expected {expected}, got {actual}");
    }

    public static KeyControl Key(string name)
    {
        return (KeyControl)Keyboard.current[name];
    }

    /// <summary>
    /// The main camera at z -10, with the AudioSource that PlayerTrackingFunctions plays on.
    /// </summary>
    public static AudioSource MainCamera(bool orthographic = true)
    {
        GameObject built = Inactive("Main Camera", "MainCamera");
        built.transform.position = new Vector3(0, 0, -10);
        built.AddComponent<Camera>().orthographic = orthographic;
        AudioSource secondary = built.AddComponent<AudioSource>();
        built.SetActive(true);
        return secondary;
    }

    public static void Hold(string key, int frames)
    {
        Key(key).Press();
        Frames(frames);
        Key(key).Release();
    }

    public static PlayerInput DataManager()
    {
        GameObject data = Inactive("Data Manager", "Data Manager");
        PlayerInput player = data.AddComponent<PlayerInput>();
        data.SetActive(true);
        return player;
    }

    public static NewInputListenerTaltezoScr Listener()
    {
        GameObject holder = Inactive("Input Listener");
        NewInputListenerTaltezoScr listener = holder.AddComponent<NewInputListenerTaltezoScr>();
        holder.SetActive(true);
        return listener;
    }
}
