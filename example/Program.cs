// The host: plays the Unity engine's part. The scene name picks a function that builds that
// script's scene as a Unity scene holds it (objects built inactive, fields filled, then
// activated), runs frames, delivers input or messages, and prints what the script did.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;
using UnityEngine.InputSystem.Users;
using Modes = KeyBindingCanvasManagerScr.ControlModes;

static class Program
{
    static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>
    {
        { "journal", Journal },
        { "joystick", Joystick },
        { "jumpscare", JumpScare },
        { "jumpbutton", JumpButton },
        { "junglemaze", JungleMaze },
        { "kamikase", Kamikase },
        { "keepatparentzero", KeepAtParentZero },
        { "keyitems", KeyItems },
        { "killersalsa", KillerSalsa },
        { "input", Input },
    };

    static int Main(string[] args)
    {
        if (args.Length == 0 || !Scenes.ContainsKey(args[0]))
        {
            Console.WriteLine("usage: dotnet run --project example -- <scene>");
            Console.WriteLine("scenes: " + string.Join(", ", Scenes.Keys));
            return args.Length == 0 ? 0 : 1;
        }
        Application.LoadLevel(args[0]);
        Scenes[args[0]]();
        return 0;
    }

    static GameObject Inactive(string name, string tag = "Untagged")
    {
        GameObject built = new GameObject(name) { tag = tag };
        built.SetActive(false);
        return built;
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame(1 / 60f);
        }
    }

    static KeyControl Key(string name)
    {
        return (KeyControl)Keyboard.current[name];
    }

    static AudioSource MainCamera(bool withAudio)
    {
        GameObject built = Inactive("Main Camera", "MainCamera");
        built.transform.position = new Vector3(0, 0, -10);
        Camera camera = built.AddComponent<Camera>();
        camera.orthographic = true;
        AudioSource secondary = withAudio ? built.AddComponent<AudioSource>() : null;
        built.SetActive(true);
        return secondary;
    }

    static NewInputListenerTaltezoScr Listener()
    {
        GameObject built = Inactive("Input Listener");
        NewInputListenerTaltezoScr listener = built.AddComponent<NewInputListenerTaltezoScr>();
        built.SetActive(true);
        return listener;
    }

    static string Played(AudioSource source)
    {
        return source.Played.Count == 0 ? "nothing" : string.Join(", ", source.Played.Select(c => c.name));
    }

    static void Journal()
    {
        AudioSource secondary = MainCamera(true);
        Listener();
        GameObject map = Inactive("Map");
        PlayerJournalManagerScr manager = map.AddComponent<PlayerJournalManagerScr>();
        foreach (string sound in new[] { "Open", "Close", "Page", "Zoom In", "Zoom Out" })
        {
            manager.Sounds.Add(new AudioClipsBuilder { Clip = new AudioClip { name = sound } });
        }
        JournalResizerScr resizer = map.AddComponent<JournalResizerScr>();
        resizer.ObjtType = JournalResizerScr.ObjectTypes.Map;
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
        GameObject background = new GameObject("Black Bg");
        background.transform.SetParent(map.transform);
        map.SetActive(true);
        Console.WriteLine($"opened: scale {map.transform.localScale}, Black Bg scale {background.transform.localScale}");

        Key("q").Press();
        Frames(20);
        Console.WriteLine($"q held 20 frames: scale {map.transform.localScale}, zoom {resizer.ZoomState}, looped clip {secondary.clip?.name} (playing {secondary.isPlaying})");
        Frames(40);
        Key("q").Release();
        Frames(1);
        Console.WriteLine($"q held 60 frames: scale {map.transform.localScale} (max {resizer.MaxSceneSizer}), looped clip playing {secondary.isPlaying}");

        Key("d").Press();
        Key("w").Press();
        Frames(60);
        Key("d").Release();
        Key("w").Release();
        Console.WriteLine($"d and w held 60 frames: offsets ({resizer.OffsetX:0.00}, {resizer.OffsetY:0.00}) within ({resizer.AllowedOffsetX:0.00}, {resizer.AllowedOffsetY:0.00}), move {resizer.MoveState}, CameraOffset {manager.CameraOffset}");

        resizer.MakeAutoZoomOutM();
        Frames(60);
        Console.WriteLine($"auto zoom out, 60 frames: scale {map.transform.localScale}, zoom {resizer.ZoomState}, offsets ({resizer.OffsetX:0.00}, {resizer.OffsetY:0.00}), CameraOffset {manager.CameraOffset}");
    }

    static void Joystick()
    {
        MainCamera(false);
        GameObject back = new GameObject("Joystick Back");
        GameObject knob = Inactive("Joystick");
        Joystick_Restrict stick = knob.AddComponent<Joystick_Restrict>();
        knob.SetActive(true);
        Frames(1);

        knob.SendMessage("OnMouseDown");
        Vector3 centre = Camera.main.WorldToScreenPoint(back.transform.position);
        foreach ((string move, Vector2 offset) in new[] { ("right", new Vector2(0.4f, 0)), ("up", new Vector2(0, 1)), ("far out", new Vector2(5, 0)) })
        {
            Vector3 screen = Camera.main.WorldToScreenPoint(back.transform.position + new Vector3(offset.x, offset.y, 0));
            Mouse.current.position.Set(new Vector2(screen.x, screen.y));
            knob.SendMessage("OnMouseDrag");
            Frames(1);
            Console.WriteLine($"dragged {move} to ({screen.x - centre.x:0}, {screen.y - centre.y:0}) px: knob {knob.transform.position}, Right {stick.Right}, Left {stick.Left}, Interacting {stick.Interacting}, CanDrag {stick.CanDrag}");
        }
        knob.SendMessage("OnMouseUp");
        Frames(1);
        Console.WriteLine($"released: knob {knob.transform.position}, Right {stick.Right}, Left {stick.Left}, Interacting {stick.Interacting}, CanDrag {stick.CanDrag}");
    }

    static void JumpScare()
    {
        AudioSource secondary = MainCamera(true);
        GameObject scare = Inactive("Jump Scare");
        JumpScareFabScr fab = scare.AddComponent<JumpScareFabScr>();
        float[] values = { 0, 0, 1, 0.25f };
        fab.Values.AddRange(values.Select(v => new FloatsBuilder { ParamValue = v }));
        foreach (string name in new[] { "Ghost", "Face" })
        {
            fab.JumpScares.Add(new JumpScareBuilder { ScareName = name, ScareImages = Enumerable.Range(1, 4).Select(i => new Texture2D { name = name + " " + i }).ToArray() });
        }
        fab.ScareSounds.Add(new AudioClipsBuilder { Clip = new AudioClip { name = "Scream" } });
        fab.ScareSounds.Add(new AudioClipsBuilder { Clip = new AudioClip { name = "Shriek" } });
        scare.SetActive(true);
        Console.WriteLine($"scare shown for {fab.Values[2].ParamValue} s, a frame every {fab.Values[3].ParamValue} s");

        Texture drawn = null;
        while (scare.activeSelf && Time.frameCount < 600)
        {
            Frames(1);
            if (GUI.LastDrawn != drawn)
            {
                drawn = GUI.LastDrawn;
                Console.WriteLine($"{Time.time:0.00} s: drawing {drawn.name}, sound {Played(secondary)}");
            }
        }
        Console.WriteLine($"{Time.time:0.00} s: active {scare.activeSelf}, in the pool {ObjectPool.Pooled.Contains(scare.transform)}, sounds played {Played(secondary)}");
    }

    static void JumpButton()
    {
        GameObject button = Inactive("Jump");
        tk2dSpriteAnimator animator = button.AddComponent<tk2dSpriteAnimator>();
        Jump_Button jump = button.AddComponent<Jump_Button>();
        jump.Jump_Time = 0.5f;
        button.SetActive(true);
        Frames(1);

        button.SendMessage("OnMouseDown");
        Console.WriteLine($"pressed: Jumping {jump.Jumping}, clip {animator.CurrentClip.name}");
        Frames(20);
        Console.WriteLine($"held {Time.time - 1 / 60f:0.00} s: Jumping {jump.Jumping}");
        Frames(20);
        Console.WriteLine($"held {Time.time - 1 / 60f:0.00} s (Jump_Time {jump.Jump_Time}): Jumping {jump.Jumping}");
        button.SendMessage("OnMouseUp");
        Console.WriteLine($"released: Jumping {jump.Jumping}, clip {animator.CurrentClip.name}");
    }

    static void JungleMaze()
    {
        AudioSource secondary = MainCamera(true);
        GameObject transit = new GameObject("Transit");
        GameObject grass = Inactive("Grass");
        SpriteFallBackScr fall = grass.AddComponent<SpriteFallBackScr>();
        fall.enabled = false;
        grass.SetActive(true);
        GameObject talker = Inactive("Dialog");
        DialogScript dialog = talker.AddComponent<DialogScript>();
        dialog.enabled = false;
        talker.SetActive(true);
        GameObject built = Inactive("Jungle Maze Block");
        JungleMazeBlockManager manager = built.AddComponent<JungleMazeBlockManager>();
        manager.CheckPref = new PrefsBuilderScript { PrefName = "JunglePathOpen", PrefValue = 1 };
        manager.TransistObjt = transit;
        manager.GrassObjt = grass;
        manager.Dialogger = dialog;
        manager.FallDialogNumber = 3;
        manager.FallingSound = new AudioClip { name = "Grass Falling" };
        built.SetActive(true);

        Action report = () => Console.WriteLine($"  state {manager.CurrState}, transit active {transit.activeSelf}, grass active {grass.activeSelf}, grass fall enabled {fall.enabled}, sound {Played(secondary)}");
        Frames(1);
        Console.WriteLine($"started with pref {manager.CheckPref.PrefName} = {PlayerPrefs.GetInt(manager.CheckPref.PrefName)}:");
        report();
        dialog.enabled = true;
        Frames(1);
        Console.WriteLine("dialogue enabled:");
        report();
        for (dialog.CurrentDialog = 1; dialog.CurrentDialog <= manager.FallDialogNumber; dialog.CurrentDialog++)
        {
            Frames(1);
            Console.WriteLine($"dialogue at {dialog.CurrentDialog}:");
            report();
        }
    }

    static void Kamikase()
    {
        GameObject player = Inactive("Main Character(Clone)", "Player");
        player.transform.position = new Vector3(2, 0, 0);
        Explore_Movement movement = player.AddComponent<Explore_Movement>();
        movement.Over_State = Explore_Movement.Player_States.Fighting;
        PlayerExperienceTracker experience = player.AddComponent<PlayerExperienceTracker>();
        experience.PlayerLevel = 3;
        player.SetActive(true);

        GameObject enemy = Inactive("Kamikase");
        Rigidbody body = enemy.AddComponent<Rigidbody>();
        body.velocity = new Vector3(0, -3, 0);
        BoxCollider box = enemy.AddComponent<BoxCollider>();
        CapsuleCollider capsule = enemy.AddComponent<CapsuleCollider>();
        AudioSource voice = enemy.AddComponent<AudioSource>();
        tk2dSpriteAnimator animator = enemy.AddComponent<tk2dSpriteAnimator>();
        DeadEnemyScript dead = enemy.AddComponent<DeadEnemyScript>();
        dead.CapForXP = 5;
        dead.GivenEXP = 40;
        KamikaseDeathScript death = enemy.AddComponent<KamikaseDeathScript>();
        death.RealEnemy = true;
        death.Defeated = true;
        death.DeathLeft = "Death Left";
        death.DeathRight = "Death Right";
        death.DeathSound = new AudioClip { name = "Kamikase Death" };
        enemy.SetActive(true);

        for (int frame = 1; frame <= 3; frame++)
        {
            Frames(1);
            Console.WriteLine($"frame {frame}: clip {animator.CurrentClip?.name} (playing {animator.Playing}), sound {Played(voice)}, XP level {experience.LevelEXP} total {experience.TotalEXP}, colliders {box.enabled}/{capsule.enabled}, constraints {body.constraints}, velocity {body.velocity}, player {movement.Over_State}, script enabled {death.enabled}");
        }
    }

    static void KeepAtParentZero()
    {
        GameObject parent = new GameObject("Parent");
        parent.transform.position = new Vector3(3, 2, 0);
        GameObject child = Inactive("Child");
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = new Vector3(1, -1, 0.5f);
        child.AddComponent<KeepAtParentZero>();
        child.SetActive(true);
        Console.WriteLine($"before: child local {child.transform.localPosition}, world {child.transform.position}");
        Frames(1);
        Console.WriteLine($"after a frame: child local {child.transform.localPosition}, world {child.transform.position}");
        parent.transform.position = new Vector3(-1, 4, 0);
        Frames(1);
        Console.WriteLine($"parent moved: child local {child.transform.localPosition}, world {child.transform.position}");
    }

    static void KeyItems()
    {
        GameObject holder = Inactive("Player");
        KeyItemsHandler handler = holder.AddComponent<KeyItemsHandler>();
        handler.KeyItems = new GameObject[2];
        holder.SetActive(true);
        GameObject[] touched = { new GameObject("Rock"), new GameObject("Gold Key") { tag = "Key Item" }, new GameObject("Jungle Idol") { tag = "Key Item" }, new GameObject("Map Piece") { tag = "Key Item" } };
        Frames(1);
        foreach (GameObject item in touched)
        {
            holder.SendMessage("OnCollisionEnter", new Collision(item));
            Frames(1);
            Console.WriteLine($"touched {item.name} ({item.tag}): slots [{string.Join(", ", handler.KeyItems.Select(k => k == null ? "empty" : k.name))}], {item.name} active {item.activeSelf}");
        }
    }

    static void KillerSalsa()
    {
        PlayerPrefs.SetFloat("CameraCountdownVal", 30);
        GameObject player = Inactive("Player", "Player");
        PlayerHeatlhScript health = player.AddComponent<PlayerHeatlhScript>();
        health.CurrentHealth = 100;
        CapsuleCollider body = player.AddComponent<CapsuleCollider>();
        player.SetActive(true);
        GameObject salsa = Inactive("Killer Salsa");
        KillerSalsaScr killer = salsa.AddComponent<KillerSalsaScr>();
        killer.RiseSpeed = 1;
        killer.AfterKillTime = 1;
        killer.CurrState = KillerSalsaScr.Staters.Rising;
        salsa.SetActive(true);

        Action<string> report = moment => Console.WriteLine($"{moment}: height {salsa.transform.position.y:0.00}, player health {health.CurrentHealth}, state {killer.CurrState}");
        report("start");
        Frames(60);
        report("after 1 s");
        salsa.SendMessage("OnTriggerStay", body);
        report("touched the player");
        Frames(30);
        report("0.5 s later");
        Frames(40);
        report("1.17 s later");
        Frames(60);
        report("2.17 s later");
    }

    static void Input()
    {
        NewInputListenerTaltezoScr listener = Listener();
        GameObject data = Inactive("Data Manager", "Data Manager");
        PlayerInput player = data.AddComponent<PlayerInput>();
        data.SetActive(true);
        GameObject binder = Inactive("Key Binding Manager");
        binder.AddComponent<KeyBindingManagerScr>();
        binder.SetActive(true);
        Frames(1);

        Key("space").Press();
        Key("enter").Press();
        for (int frame = 1; frame <= 3; frame++)
        {
            Frames(1);
            Console.WriteLine($"space and enter held, frame {frame}: Jump {listener.JumpState}, down \"joystick button 0\"/1 {listener.CheckIfButtonDownM("joystick button 0", 1)}, pressed index 1 (Accept) {listener.CheckIfButtonPressedM(1)}, accept limiter {listener.UniversalAcceptLimiter}, detected [{string.Join(", ", listener.DetectedInputs)}]");
        }
        Key("space").Release();
        Key("enter").Release();
        Frames(1);
        Console.WriteLine($"released: Jump {listener.JumpState}, up index 0 {listener.CheckIfButtonUpM(0)}, accept limiter {listener.UniversalAcceptLimiter}");

        Key("d").Press();
        Key("upArrow").Press();
        Frames(1);
        Console.WriteLine($"d and up arrow held: primary {listener.PrimaryInputVector}, secondary {listener.SecondaryInputVector}, stick limiter {listener.UnversalStickLimiter}, label of {listener.DetectedInputs[0]}: {listener.InputNameClearingM(listener.DetectedInputs[0])}");
        Key("d").Release();
        Key("upArrow").Release();

        foreach (char typed in "hello")
        {
            InputSystem.QueueTextEvent(Keyboard.current, typed);
        }
        Frames(1);
        Console.WriteLine($"typed \"hello\": text \"{listener.InputtedText}\", text check {listener.InputtedTextCheck}");

        Gamepad pad = InputSystem.AddDevice<Gamepad>();
        pad.leftStick.Set(new Vector2(0, 1));
        pad.dpad.Set(new Vector2(0, -1));
        Frames(1);
        Console.WriteLine($"gamepad connected, left stick up, d-pad down: primary {listener.PrimaryInputVector}, combat potion {listener.CombatPotionState}, detected [{string.Join(", ", listener.DetectedInputs)}], labels [{string.Join(", ", listener.DetectedInputs.Select(listener.InputNameClearingM))}], user's devices [{string.Join(", ", InputUser.all[0].pairedDevices.Select(d => d.name))}]");
        Console.WriteLine($"  \"Left Stick/Up\" as a controller path: {listener.InputNameDirtyM("Left Stick/Up", Modes.Controller)}");
        pad.leftStick.Set(Vector2.zero);
        pad.dpad.Set(Vector2.zero);
        InputSystem.RemoveDevice(pad);
        Frames(2);

        InputAction jump = listener.Inputter.CustomMap.Jump;
        listener.SetInputPrefM(2, "<Keyboard>/k", Modes.Keyboard, 0);
        listener.ReassingAsset3M();
        Key("k").Press();
        Frames(1);
        Console.WriteLine($"Jump rebound to k and applied: saved \"{listener.InputOverridePrefStringRetrieverM(2, Modes.Keyboard, 0)}\", binding {jump.bindings[0].effectivePath}, default label {listener.RetrieveDefaultInputDisplayViaIndexM(2, Modes.Keyboard, 0)}, k gives Jump {listener.JumpState}");
        Key("k").Release();
        Frames(2);
        listener.RestoreDefaultInputsM();
        listener.ReassingAsset3M();
        Console.WriteLine($"restored: saved \"{listener.InputOverridePrefStringRetrieverM(2, Modes.Keyboard, 0)}\", binding {jump.bindings[0].effectivePath}");

        listener.ReassingAssetM();
        Frames(2);
        Console.WriteLine($"asset handed to the Data Manager: PlayerInput holds the listener's asset {player.actions == listener.Inputter.asset}");
    }
}
