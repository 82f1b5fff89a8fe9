/*
 * Turns Input System action phases into four-stage button states and movement vectors each frame,
 * and helps rebind controls. Update labels the actuated non-mouse controls, advances every state
 * one stage from the action wrapper in Inputter, re-pairs input users with all devices, and tracks
 * typed text. LateUpdate then derives limiter flags from those results. Other scripts query states
 * through Instance by button name or index. The rebinding half converts binding paths to labels
 * and back, stores labels in PlayerPrefs and applies overrides. Replacing Inputter requires
 * EventsInitializingM and Enable afterwards, which the hand-over methods perform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.InputSystem;
using UnityEngine.InputSystem.HID;
using UnityEngine.InputSystem.Controls;
using UnityEngine.InputSystem.Users;
using UnityEngine.InputSystem.UI;
using System.Linq;

/// <summary>
/// An input hub that other scripts reach through Instance. They query button states by name or
/// index and read the movement vectors and limiter flags. The rebinding UI calls the label,
/// preference and override helpers.
/// </summary>
public class NewInputListenerTaltezoScr : MonoBehaviour
{
    #region REFERENCES
    /// <summary>
    /// Set by the first instance to run Awake. A later instance leaves it pointing at the first
    /// one, yet still builds its own wrapper and runs its own Update.
    /// </summary>
    public static NewInputListenerTaltezoScr Instance;
    /// <summary>
    /// Action wrapper whose phases and bindings are read every frame. It is replaced by
    /// ReassingAssetM and FailsafeM. Each new wrapper needs EventsInitializingM and Enable before
    /// its movement vectors and phases update.
    /// </summary>
    public DefaultCOntrolsSchemeCloneBu Inputter;
    public int ConnectedDevices;
    /// <summary>
    /// Its CheckBoolIfControllerConnectedM result chooses, each frame, between the single-action
    /// controller path and the merged keyboard path in CustomStatesUpdatingM.
    /// </summary>
    PlayerTrackingFunctions TrackingFunctions = new PlayerTrackingFunctions();

    public InputDetectionModes InputDetectionMode;
    /// <summary>
    /// Rebuilt each Update from GetAllInputsListM and then rewritten in place by
    /// InputsListClearingM. It therefore holds labels such as "&lt;Keyboard&gt;/space" rather than
    /// raw control paths.
    /// </summary>
    public List<string> DetectedInputs;
    #endregion
    #region INPUT VECTORS

    #region INPUT VECTORS
    /// <summary>
    /// Public copies of the custom movement vectors, refreshed by UpdateInputVectsM during Update.
    /// LateUpdate reads PrimaryInputVector for the stick limiter.
    /// </summary>
    public Vector2 PrimaryInputVector, SecondaryInputVector;
    Vector2 PrimaryDefaultInputVector, SecondaryDefaultInputVector;
    /// <summary>
    /// Written only by the performed callbacks from EventsInitializingM, so each keeps the value of
    /// the latest performed event until the next one arrives.
    /// </summary>
    Vector2 PrimaryCustomInputVector, SecondaryCustomInputVector;
    #endregion

    #endregion
    #region LIMITERS

    #region PUBLIC
    /// <summary>
    /// Recomputed in LateUpdate from this frame's vector and button states. A script that reads
    /// them during its own Update sees the values from the previous frame's LateUpdate.
    /// </summary>
    public bool UnversalStickLimiter, UniversalAcceptLimiter, UniversalBackLimiter, UniversalInteractLimiter;
    #endregion
    #endregion
    #region INPUT ASSET

    #region PUBLIC
    public InputActionAsset Assetter;
    #endregion
    #endregion
    #region INPUT STATES

    #region PUBLIC
    /// <summary>
    /// Each field walks the four ButtonStates stages, advanced at most one step per Update by
    /// InputStateSwitchingM or DualStateUpdatingM. On the keyboard path, JumpState, AcceptState,
    /// InteractState and BackState each merge an action with its second action.
    /// </summary>
    public ButtonStates JumpState, JumpState2, AcceptState, AcceptState2, CombatJumpState;
    public ButtonStates InteractState, InteractState2, SwordState, BackState, BackState2, HammerState;
    public ButtonStates CallHudAndPotionState, SlingshotState, ElizabethState, ShieldState, LightState;
    public ButtonStates Rush1State, Rush2State, BribeState, InventoryState;
    public ButtonStates PauseState, WalkKeyState, CombatPotionState;

    /// <summary>
    /// Frame number after which FailsafeM enables the wrapper again. Each time it fires, the number
    /// is pushed 120 frames ahead.
    /// </summary>
    int framecounter;
    /// <summary>
    /// Set once a wrapper hand-over has run, which keeps FailsafeM from handing the asset over a
    /// second time.
    /// </summary>
    bool Oncer;
    /// <summary>
    /// True while the typed text has changed recently. InputtedTextCheckM sets it on a length
    /// change and clears it once TextFrameFreeFrames frames have passed.
    /// </summary>
    public bool InputtedTextCheck;
    /// <summary>
    /// Characters from the keyboard text event, appended by the handler added in Awake.
    /// InputtedTextCheckM empties it once it grows past 2000 characters.
    /// </summary>
    public string InputtedText;
    #endregion
    #region INPUT COLLECTOR

    #region PRIVATE
    /// <summary>
    /// PrevCount is the text length seen on the last check. TextFrameHolder is the last frame on
    /// which InputtedTextCheck may stay true. TextFrameFreeFrames is the number of frames added to
    /// the change frame to get it.
    /// </summary>
    int PrevCount, TextFrameHolder, TextFrameFreeFrames;

    public InputAction onTextTypedCorrectly { get; set; }
    public InputAction onTextTypedIncorrectly { get; set; }
    void PressedInputKeysM()
    {
        InputtedText += Keyboard.current.anyKey.displayName;
    }
    private void OnTextInput(char ch)
    {
    }
    #endregion

    #endregion

    #endregion

    /// <summary>
    /// Builds and enables the wrapper before any Update reads its phases; Update and the state
    /// methods assume Inputter is already set.
    /// </summary>
    void Awake()
    {
        // Only the first instance becomes Instance. The check neither destroys nor disables later
        // ones.
        if(Instance == null)
        {
            Instance = this;
        }

        // A fresh wrapper for each Awake. EventsInitializingM must follow so that the movement
        // vectors are fed from this wrapper's actions.
        Inputter = new DefaultCOntrolsSchemeCloneBu();
        EventsInitializingM();
        Inputter.Enable();

        // Needs Keyboard.current at startup. Subscribed here, once, so that a hand-over does not
        // add the text again. Typed characters are appended without limit here, and
        // InputtedTextCheckM trims the text later.
        Keyboard.current.onTextInput += Ctx => InputtedText += Ctx;
    }

    /// <summary>
    /// Hooks the performed events of the two movement actions to the custom vectors. Each call adds
    /// new lambdas, so calling it again on the same wrapper stacks handlers that write the same
    /// value. Handlers added to a replaced wrapper stay attached to that old wrapper's actions.
    /// </summary>
    void EventsInitializingM()
    {
        Inputter.CustomMap.PrimaryMovementAxis.performed += Ctx => PrimaryCustomInputVector = Ctx.ReadValue<Vector2>();
        Inputter.CustomMap.SecondaryMovementAxis.performed += Ctx => SecondaryCustomInputVector = Ctx.ReadValue<Vector2>();
    }

    void OnEnable()
    {
    }

    #region COMMONALS
    #region INPUT PROCESSING
    /// <summary>
    /// Per-frame order: detected-input labels first, then button and vector states, then device
    /// pairing, then the typed-text flag. Other scripts see this frame's states only if their own
    /// Update runs after this one.
    /// </summary>
    void Update()
    {
        // GetAllInputsListM returns a new list each frame, and InputsListClearingM then edits that
        // list in place through the ref parameter.
        DetectedInputs = GetAllInputsListM();
        InputsListClearingM(ref DetectedInputs);

        #region INPUT STATES
        InputStatesUpdatingM();
        #endregion
        #region FAILSAFE
        UserFailsafeM();
        #endregion
        #region TEXT FIELD INPUT CHECKING

        #region HOLD FUNCTION

        InputtedTextCheckM();

        #endregion
        #endregion
    }

    /// <summary>
    /// Runs after every Update of the frame, so the limiter flags reflect the states computed
    /// during this frame.
    /// </summary>
    void LateUpdate()
    {
        UniversalLimitersSettingM();
    }

    /// <summary>
    /// A limiter is true while its input is engaged. The stick counts as engaged once either axis
    /// reaches 0.5 in magnitude: (0.3, -0.6) sets UnversalStickLimiter true, while (0.49, 0.49)
    /// leaves it false. Accept, Back and Interact count as engaged on FramePressed or Pressed, so
    /// FrameReleased already reads as false.
    /// </summary>
    void UniversalLimitersSettingM()
    {
        #region STICK LIMITER
        if (PrimaryInputVector.x > -.5f && PrimaryInputVector.x < .5f && PrimaryInputVector.y > -.5f && PrimaryInputVector.y < .5f)
        {
            BoolMakingM(ref UnversalStickLimiter, false);
        }
        else
        {
            BoolMakingM(ref UnversalStickLimiter, true);
        }
        #endregion
        #region ACCEPT LIMITER

        if(AcceptState == ButtonStates.Pressed || AcceptState == ButtonStates.FramePressed)
        {
            BoolMakingM(ref UniversalAcceptLimiter, true);
        }
        else
        {
            BoolMakingM(ref UniversalAcceptLimiter, false);
        }

        #endregion
        #region BACK LIMITER

        if (BackState == ButtonStates.Pressed || BackState == ButtonStates.FramePressed)
        {
            BoolMakingM(ref UniversalBackLimiter, true);
        }
        else
        {
            BoolMakingM(ref UniversalBackLimiter, false);
        }

        #endregion
        #region INTERACT LIMITER

        if (InteractState == ButtonStates.Pressed || InteractState == ButtonStates.FramePressed)
        {
            BoolMakingM(ref UniversalInteractLimiter, true);
        }
        else
        {
            BoolMakingM(ref UniversalInteractLimiter, false);
        }

        #endregion
    }

    /// <summary>
    /// Writes only when the value differs, which gives the same result as a plain assignment.
    /// Reffer must be a field or local passed by ref.
    /// </summary>
    void BoolMakingM(ref bool Reffer, bool Maker)
    {
        if(Reffer != Maker)
        {
            Reffer = Maker;
        }
    }

    #endregion    
    #region USERS
    /// <summary>
    /// Each frame, every valid user that is not paired to exactly the current devices, in any
    /// order, is paired to every device again. ForcePlatformUserAccountSelection asks the platform
    /// to pick an account during pairing.
    /// </summary>
    void UserFailsafeM()
    {
        // With no input users nothing happens; this method pairs existing users only and never
        // creates one.
        if (InputUser.all.Count > 0)
        {
            for (int i = 0; i < InputUser.all.Count; i++)
            {
                if (InputUser.all[i].valid)
                {
                    // SetEquals compares as sets, so device order does not matter. A user missing
                    // any current device, or paired to a device outside InputDevice.all, triggers
                    // re-pairing. A new HashSet is built for each valid user on every frame.
                    if (!new HashSet<InputDevice>(InputUser.all[i].pairedDevices).SetEquals(InputDevice.all))
                    {
                        for (int d = 0; d < InputDevice.all.Count; d++)
                        {
                            InputUser.PerformPairingWithDevice(InputDevice.all[d], InputUser.all[i], InputUserPairingOptions.ForcePlatformUserAccountSelection);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Logs each device's display name to the console and changes no state.
    /// </summary>
    void DevicesPrintingM()
    {
        for (int i = 0; i < InputSystem.devices.Count; i++)
        {
            print(InputSystem.devices[i].displayName);
        }
    }

    //FAILSAFE
    void FailsafeM()
    {
        // Re-enables the wrapper on a schedule. At frame 500 with framecounter 0 it enables and
        // stores 620, so the next enable happens at frame 621.
        if (Time.frameCount > framecounter)
        {
            // Enable is called again even when the wrapper is already enabled, which turns its
            // actions back on if anything else disabled them.
            Inputter.Enable();
            framecounter = Time.frameCount + 120;
        }

        if (!Oncer)
        {
            // The hand-over runs only when an object tagged "Data Manager" exists, has a
            // PlayerInput, and that PlayerInput is not already using this wrapper's asset.
            // FindWithTag runs again for each of these checks.
            if (GameObject.FindWithTag("Data Manager") && GameObject.FindWithTag("Data Manager").GetComponent<PlayerInput>() && GameObject.FindWithTag("Data Manager").GetComponent<PlayerInput>().actions != Inputter.asset)
            {
                // Gives the current asset to the PlayerInput and disables it here. A new wrapper
                // then takes over state reading, and the coroutine later hands that newer asset
                // over too.
                GameObject.FindWithTag("Data Manager").GetComponent<PlayerInput>().actions = Inputter.asset;
                Inputter.asset.Disable();
                Inputter = new DefaultCOntrolsSchemeCloneBu();
                EventsInitializingM();
                Inputter.Enable();
                Oncer = true;

                StartCoroutine(RecommitInputsNumerM());
            }
        }
    }

    /// <summary>
    /// Hands the current asset to the Data Manager's PlayerInput and disables it, then builds a new
    /// action wrapper, hooks it up and enables it. The coroutine hands the newer asset over after a
    /// short delay. Expects an object tagged "Data Manager" that has a PlayerInput.
    /// </summary>
    public void ReassingAssetM()
    {
        GameObject.FindWithTag("Data Manager").GetComponent<PlayerInput>().actions = Inputter.asset;
        Inputter.asset.Disable();
        // From here on, Inputter no longer refers to the asset given to the PlayerInput. State
        // reads come from the new wrapper until the coroutine shares it.
        Inputter = new DefaultCOntrolsSchemeCloneBu();
        EventsInitializingM();
        Inputter.Enable();
        // Setting Oncer here also stops FailsafeM from performing its own hand-over.
        Oncer = true;

        StartCoroutine(RecommitInputsNumerM());
    }
    /// <summary>
    /// Hands the current asset to the Data Manager's PlayerInput without disabling or replacing it,
    /// so both read the same asset. EventsInitializingM runs on the existing wrapper and adds
    /// another pair of identical movement handlers.
    /// </summary>
    public void ReassingAsset2M()
    {
        GameObject.FindWithTag("Data Manager").GetComponent<PlayerInput>().actions = Inputter.asset;
        EventsInitializingM();
        Inputter.Enable();
        Oncer = true;
    }

    /// <summary>
    /// Detaches all actions from the Data Manager's PlayerInput, then asks
    /// KeyBindingManagerScr.Instance to run its boot rebinding with argument 0. Both the tagged
    /// object and that instance must exist.
    /// </summary>
    public void ReassingAsset3M()
    {
        GameObject.FindWithTag("Data Manager").GetComponent<PlayerInput>().actions = null;
        KeyBindingManagerScr.Instance.OverInputBootRebindingM(0);
    }

    /// <summary>
    /// Waits Time.deltaTime seconds, roughly one frame at the current rate (about 0.017 s at 60
    /// fps). It then gives the newest wrapper's asset to the PlayerInput and re-hooks and
    /// re-enables it. The field is read after the wait, so a wrapper replaced in the meantime is
    /// the one handed over.
    /// </summary>
    IEnumerator RecommitInputsNumerM()
    {
        yield return new WaitForSeconds(Time.deltaTime);

        GameObject.FindWithTag("Data Manager").GetComponent<PlayerInput>().actions = Inputter.asset;
        EventsInitializingM();
        Inputter.Enable();
    }
    #endregion
    #endregion

    /// <summary>
    /// Detects text changes by length alone, so replacing text with an equal-length string goes
    /// unnoticed. With TextFrameFreeFrames at 3, a change seen on frame 100 sets TextFrameHolder to
    /// 103, and the flag clears on frame 104.
    /// </summary>
    void InputtedTextCheckM()
    {
        // Each length change, longer or shorter, restarts the window from the current frame.
        if (PrevCount != InputtedText.Length)
        {
            InputtedTextCheck = true;
            TextFrameHolder = Time.frameCount + TextFrameFreeFrames;
            PrevCount = InputtedText.Length;
        }
        if (InputtedTextCheck)
        {
            if (Time.frameCount > TextFrameHolder)
            {
                InputtedTextCheck = false;
            }
        }
        // Once the text passes 2000 characters it is emptied. The next call sees length 0 against
        // the stored 2001 and raises the flag again.
        if (InputtedText.Length > 2000)
        {
            InputtedText = "";
        }
    }

    #region INPUT UPDATING

    /// <summary>
    /// Only the custom map's states are updated; InputDetectionMode is not consulted here.
    /// </summary>
    void InputStatesUpdatingM()
    {
        CustomStatesUpdatingM();
    }

    #region DEFAULT

    void DefaultStatesUpdatingM()
    {

    }

    #endregion
    #region CUSTOM
    /// <summary>
    /// Two paths. With a controller connected, each state follows one action. Otherwise Jump,
    /// Accept, Interact and Back each merge with their second action, and WalkKeyState is also
    /// updated. Both paths feed the same custom vectors.
    /// </summary>
    void CustomStatesUpdatingM()
    {
        #region CONTROLLER
        if (TrackingFunctions.CheckBoolIfControllerConnectedM())
        {
            #region VECTORS

            UpdateInputVectsM(PrimaryCustomInputVector, SecondaryCustomInputVector);
            #endregion
            #region INPUTS

            // The controller path leaves WalkKeyState untouched, so that state keeps whatever the
            // keyboard path last set.
            InputStateSwitchingM(ref JumpState, Inputter.CustomMap.Jump.phase); //IF THERE ARE PROBLEMS WITH INPUTS, CHECK HERE FIRST
            InputStateSwitchingM(ref AcceptState, Inputter.CustomMap.Accept.phase);
            InputStateSwitchingM(ref CombatJumpState, Inputter.CustomMap.CombatJump.phase);
            InputStateSwitchingM(ref InteractState, Inputter.CustomMap.Interact.phase);
            InputStateSwitchingM(ref SwordState, Inputter.CustomMap.Sword.phase);
            InputStateSwitchingM(ref BackState, Inputter.CustomMap.Back.phase);
            InputStateSwitchingM(ref HammerState, Inputter.CustomMap.Hammer.phase);

            InputStateSwitchingM(ref CallHudAndPotionState, Inputter.CustomMap.CallHUDPotion.phase);
            InputStateSwitchingM(ref SlingshotState, Inputter.CustomMap.Slingshot.phase);
            InputStateSwitchingM(ref ElizabethState, Inputter.CustomMap.Elizabeth.phase);
            InputStateSwitchingM(ref ShieldState, Inputter.CustomMap.Shield.phase);
            InputStateSwitchingM(ref LightState, Inputter.CustomMap.Light.phase);
            InputStateSwitchingM(ref Rush1State, Inputter.CustomMap.Rush1.phase);
            InputStateSwitchingM(ref Rush2State, Inputter.CustomMap.Rush2.phase);
            InputStateSwitchingM(ref BribeState, Inputter.CustomMap.Bribe.phase);
            InputStateSwitchingM(ref InventoryState, Inputter.CustomMap.Inventory.phase);
            InputStateSwitchingM(ref PauseState, Inputter.CustomMap.Pause.phase);
            // CombatPotion is passed as an action rather than a phase. The overload that checks
            // the action type is therefore used, not the phase-only one.
            InputStateSwitchingM(ref CombatPotionState, Inputter.CustomMap.CombatPotion);
            #endregion

            // Returning here skips the keyboard path for this frame.
            return;
        }
        #endregion
        #region KEYBOARD
        #region VECTORS

        UpdateInputVectsM(PrimaryCustomInputVector, SecondaryCustomInputVector);
        #endregion
        #region INPUTS

        // The phase overload of DualStateUpdatingM combines the two actions and keeps its memory
        // in JumpState, so each call advances that state by at most one stage.
        DualStateUpdatingM(ref JumpState, Inputter.CustomMap.Jump.phase, Inputter.CustomMap.Jump2.phase); //IF THERE ARE PROBLEMS WITH INPUTS, CHECK HERE FIRST
        DualStateUpdatingM(ref AcceptState, Inputter.CustomMap.Accept.phase, Inputter.CustomMap.Accept2.phase);
        InputStateSwitchingM(ref CombatJumpState, Inputter.CustomMap.CombatJump.phase);
        DualStateUpdatingM(ref InteractState, Inputter.CustomMap.Interact.phase, Inputter.CustomMap.Interact2.phase);
        InputStateSwitchingM(ref SwordState, Inputter.CustomMap.Sword.phase);
        DualStateUpdatingM(ref BackState, Inputter.CustomMap.Back.phase, Inputter.CustomMap.Back2.phase);
        InputStateSwitchingM(ref HammerState, Inputter.CustomMap.Hammer.phase);

        InputStateSwitchingM(ref CallHudAndPotionState, Inputter.CustomMap.CallHUDPotion.phase);
        InputStateSwitchingM(ref SlingshotState, Inputter.CustomMap.Slingshot.phase);
        InputStateSwitchingM(ref ElizabethState, Inputter.CustomMap.Elizabeth.phase);
        InputStateSwitchingM(ref ShieldState, Inputter.CustomMap.Shield.phase);
        InputStateSwitchingM(ref LightState, Inputter.CustomMap.Light.phase);
        InputStateSwitchingM(ref Rush1State, Inputter.CustomMap.Rush1.phase);
        InputStateSwitchingM(ref Rush2State, Inputter.CustomMap.Rush2.phase);
        InputStateSwitchingM(ref BribeState, Inputter.CustomMap.Bribe.phase);
        InputStateSwitchingM(ref InventoryState, Inputter.CustomMap.Inventory.phase);
        InputStateSwitchingM(ref PauseState, Inputter.CustomMap.Pause.phase);
        InputStateSwitchingM(ref WalkKeyState, Inputter.CustomMap.WalkHoldKey.phase);
        InputStateSwitchingM(ref CombatPotionState, Inputter.CustomMap.CombatPotion);
        #endregion
        #endregion
    }

    /// <summary>
    /// Variant of the keyboard path that passes whole actions, so the InputAction overloads apply
    /// their per-type rules. It omits CombatPotion and prints AcceptState to the console on each
    /// call.
    /// </summary>
    void CustomStatesUpdating2M()
    {
        #region VECTORS

        UpdateInputVectsM(PrimaryCustomInputVector, SecondaryCustomInputVector);
        #endregion
        #region INPUTS

        DualStateUpdatingM(ref JumpState, Inputter.CustomMap.Jump, Inputter.CustomMap.Jump2); //IF THERE ARE PROBLEMS WITH INPUTS, CHECK HERE FIRST
        DualStateUpdatingM(ref AcceptState, Inputter.CustomMap.Accept, Inputter.CustomMap.Accept2);
        print(AcceptState);
        InputStateSwitchingM(ref CombatJumpState, Inputter.CustomMap.CombatJump);
        DualStateUpdatingM(ref InteractState, Inputter.CustomMap.Interact, Inputter.CustomMap.Interact2);
        InputStateSwitchingM(ref SwordState, Inputter.CustomMap.Sword);
        DualStateUpdatingM(ref BackState, Inputter.CustomMap.Back, Inputter.CustomMap.Back2);
        InputStateSwitchingM(ref HammerState, Inputter.CustomMap.Hammer);

        InputStateSwitchingM(ref CallHudAndPotionState, Inputter.CustomMap.CallHUDPotion);
        InputStateSwitchingM(ref SlingshotState, Inputter.CustomMap.Slingshot);
        InputStateSwitchingM(ref ElizabethState, Inputter.CustomMap.Elizabeth);
        InputStateSwitchingM(ref ShieldState, Inputter.CustomMap.Shield);
        InputStateSwitchingM(ref LightState, Inputter.CustomMap.Light);
        InputStateSwitchingM(ref Rush1State, Inputter.CustomMap.Rush1);
        InputStateSwitchingM(ref Rush2State, Inputter.CustomMap.Rush2);
        InputStateSwitchingM(ref BribeState, Inputter.CustomMap.Bribe);
        InputStateSwitchingM(ref InventoryState, Inputter.CustomMap.Inventory);
        InputStateSwitchingM(ref PauseState, Inputter.CustomMap.Pause);
        InputStateSwitchingM(ref WalkKeyState, Inputter.CustomMap.WalkHoldKey);
        #endregion
    }

    /// <summary>
    /// Combines the two sticks axis by axis: a primary axis that is exactly 0 takes the secondary's
    /// value. Primary (0, 0.8) with secondary (-1, 0.3) gives (-1, 0.8). A primary of (0.01, 0)
    /// keeps 0.01 on x.
    /// </summary>
    public Vector2 RetrieveDirectionalInputFromBothM()
    {
        Vector2 ReturnVect = PrimaryCustomInputVector;
        if (ReturnVect.x == 0)
        {
            ReturnVect.x = SecondaryCustomInputVector.x;
        }
        if (ReturnVect.y == 0)
        {
            ReturnVect.y = SecondaryCustomInputVector.y;
        }
        
        return ReturnVect;
    }

    #endregion
    #endregion
    #region DUAL INPUTS
    #region DUAL STATE UPDATING

    /// <summary>
    /// Evaluates both actions from a fresh Unpressed each call, then picks by priority:
    /// FramePressed, then Pressed, then FrameReleased, else Unpressed. The stored state is not
    /// consulted. For Button actions, Started gives FramePressed, Performed gives Pressed and
    /// Canceled gives FrameReleased. For PassThrough actions, Performed gives FramePressed.
    /// </summary>
    void DualStateUpdatingM(ref ButtonStates CheckState, InputAction Option1, InputAction Option2)
    {
        ButtonStates ReturnState = ButtonStates.Unpressed;

        ButtonStates Option1Check = ButtonStates.Unpressed;
        ButtonStates Option2Check = ButtonStates.Unpressed;

        InputStateSwitchingM(ref Option1Check, Option1);
        InputStateSwitchingM(ref Option2Check, Option2);

        if (Option1Check == ButtonStates.FramePressed || Option2Check == ButtonStates.FramePressed)
        {
            ReturnState = ButtonStates.FramePressed;
        }
        else if (Option1Check == ButtonStates.Pressed || Option2Check == ButtonStates.Pressed)
        {
            ReturnState = ButtonStates.Pressed;
        }
        else if (Option1Check == ButtonStates.FrameReleased || Option2Check == ButtonStates.FrameReleased)
        {
            ReturnState = ButtonStates.FrameReleased;
        }

        if(CheckState != ReturnState)
        {
            CheckState = ReturnState;
        }
    }

    /// <summary>
    /// Steps the stored state one stage per call through Unpressed, FramePressed, Pressed and
    /// FrameReleased. While either key is held, call 1 gives FramePressed, call 2 gives Pressed,
    /// and later calls keep Pressed. On release, the next call gives FrameReleased and the one
    /// after gives Unpressed. Releasing one key while the other is still held keeps Pressed.
    /// </summary>
    void DualStateUpdatingM(ref ButtonStates CheckState, InputActionPhase Option1, InputActionPhase Option2)
    {        
        ButtonStates Option1Check = ButtonStates.Unpressed;
        ButtonStates Option2Check = ButtonStates.Unpressed;

        // Started and Performed both come back as FramePressed, Canceled as FrameReleased, and
        // Waiting and Disabled as Unpressed. Pressed never appears in these temporaries.
        InputStateSwitchingM(ref Option1Check, Option1);
        InputStateSwitchingM(ref Option2Check, Option2);

        #region PHASER CONSTRUCTION ATTEMPT
        ButtonStates ReturnState = ButtonStates.Unpressed;
        // When either option is active and the stored state is already Pressed, it stays Pressed
        // for as long as the button is held.
        if(((Option1Check == ButtonStates.Pressed || Option2Check == ButtonStates.Pressed) || (Option1Check == ButtonStates.FramePressed || Option2Check == ButtonStates.FramePressed)) && CheckState == ButtonStates.Pressed)
        {
            ReturnState = ButtonStates.Pressed;
        }
        else if (Option1Check == ButtonStates.FramePressed || Option2Check == ButtonStates.FramePressed)
        {
            ReturnState = ButtonStates.FramePressed;
        }
        else if (((Option1Check == ButtonStates.Unpressed || Option2Check == ButtonStates.Unpressed) || (Option1Check == ButtonStates.FrameReleased || Option2Check == ButtonStates.FrameReleased)) && CheckState == ButtonStates.Unpressed)
        {
            // With the stored state already Unpressed, this requests FrameReleased.
            // CheckMakeStateM turns that into Unpressed again, so an idle button stays Unpressed.
            ReturnState = ButtonStates.FrameReleased;
        }
        else if (Option1Check == ButtonStates.FrameReleased || Option2Check == ButtonStates.FrameReleased)
        {
            // Reached when the stored state is FramePressed, Pressed or FrameReleased and an
            // option reports a release. CheckMakeStateM then steps through FrameReleased first
            // where needed.
            ReturnState = ButtonStates.Unpressed;
        }
        else
        {
            ReturnState = ButtonStates.Unpressed;
        }

        // A FramePressed request on a state that is already FramePressed steps it on to Pressed.
        if(ReturnState == ButtonStates.FramePressed)
        {
            if(CheckState != ButtonStates.FramePressed)
            {
                CheckMakeStateM(ButtonStates.FramePressed, ref CheckState);
            }
            else
            {
                CheckMakeStateM(ButtonStates.Pressed, ref CheckState);
            }
        }
        else if(ReturnState == ButtonStates.Pressed)
        {
            CheckMakeStateM(ButtonStates.Pressed, ref CheckState);
        }
        else if (ReturnState == ButtonStates.FrameReleased)
        {
            if (CheckState != ButtonStates.FrameReleased)
            {
                CheckMakeStateM(ButtonStates.FrameReleased, ref CheckState);
            }
            else
            {
                CheckMakeStateM(ButtonStates.Unpressed, ref CheckState);
            }
        }
        else
        {
            CheckMakeStateM(ButtonStates.Unpressed, ref CheckState);
        }
        #endregion
    }

    void FilterPressesM(ref ButtonStates State1, ref ButtonStates State2)
    {
    }

    /// <summary>
    /// Moves CheckState toward MakeState without skipping the one-frame stages. Requesting Pressed
    /// from Unpressed yields FramePressed first, and requesting Unpressed from Pressed yields
    /// FrameReleased first. Requesting FrameReleased from Unpressed yields Unpressed, so a release
    /// edge never starts from rest.
    /// </summary>
    void CheckMakeStateM(ButtonStates MakeState, ref ButtonStates CheckState)
    {
        if(CheckState != MakeState)
        {
            #region BROOKLYN NINE

            #region UNPRESSED
            if(MakeState == ButtonStates.Unpressed)
            {
                if(CheckState == ButtonStates.FrameReleased)
                {
                    CheckState = MakeState;
                }
                else
                {
                    CheckState = ButtonStates.FrameReleased;
                }
            }
            #endregion
            #region FRAME RELEASED
            else if(MakeState == ButtonStates.FrameReleased)
            {
                if(CheckState == ButtonStates.Unpressed || CheckState == ButtonStates.FrameReleased)
                {
                    CheckState = ButtonStates.Unpressed;
                }
                else
                {
                    CheckState = ButtonStates.FrameReleased;
                }
            }
            #endregion
            #region PRESSED
            else if(MakeState == ButtonStates.Pressed)
            {
                if(CheckState == ButtonStates.FramePressed)
                {
                    CheckState = MakeState;
                }
                else
                {
                    CheckState = ButtonStates.FramePressed;
                }
            }
            #endregion
            #region FRAME PRESSED
            else if(MakeState == ButtonStates.FramePressed)
            {
                // Both branches write FramePressed, so a FramePressed request lands directly from
                // any other state.
                if(CheckState == ButtonStates.Pressed || CheckState == ButtonStates.FramePressed)
                {
                    CheckState = ButtonStates.FramePressed;
                }
                else
                {
                    CheckState = ButtonStates.FramePressed;
                }
            }
            #endregion
            #endregion
        }
    }
    #endregion
    #endregion
    #region CHECKS

    #region BUTTON DOWN
    /// <summary>
    /// Down means FramePressed only, so it is true for one state update after the press. ("joystick
    /// button 0", 3) resolves to index 18, which reads JumpState. Names that match no case resolve
    /// to 0, which also reads JumpState.
    /// </summary>
    public bool CheckIfButtonDownM(string ButtonName, int Alternativer)
    {
        bool ReturnBool = false;

        if(RetrieveButtonViaIndexM(RetrieveButtonIndexViaStringM(ButtonName, Alternativer)) == ButtonStates.FramePressed)
        {
            ReturnBool = true;
        }

        return ReturnBool;
    }
    /// <summary>
    /// Uses Alternative 0, so "joystick button 0" resolves to index 1 and reads AcceptState.
    /// </summary>
    public bool CheckIfButtonDownM(string ButtonName)
    {
        bool ReturnBool = false;

        if (RetrieveButtonViaIndexM(RetrieveButtonIndexViaStringM(ButtonName, 0)) == ButtonStates.FramePressed)
        {
            ReturnBool = true;
        }

        return ReturnBool;
    }
    /// <summary>
    /// Indexes follow RetrieveButtonViaIndexM. Any value outside 0 to 22 reads as Unpressed and
    /// returns false.
    /// </summary>
    public bool CheckIfButtonDownM(int ButtonIndex)
    {
        bool ReturnBool = false;

        if (RetrieveButtonViaIndexM(ButtonIndex) == ButtonStates.FramePressed)
        {
            ReturnBool = true;
        }

        return ReturnBool;
    }
    #endregion
    #region BUTTON PRESSED
    /// <summary>
    /// Pressed covers both FramePressed and Pressed, so this is true from the first state update of
    /// a press until release. The name lookup runs twice per call.
    /// </summary>
    public bool CheckIfButtonPressedM(string ButtonName, int Alternativer)
    {
        bool ReturnBool = false;

        if (RetrieveButtonViaIndexM(RetrieveButtonIndexViaStringM(ButtonName, Alternativer)) == ButtonStates.FramePressed || RetrieveButtonViaIndexM(RetrieveButtonIndexViaStringM(ButtonName, Alternativer)) == ButtonStates.Pressed)
        {
            ReturnBool = true;
        }

        return ReturnBool;
    }
    public bool CheckIfButtonPressedM(string ButtonName)
    {
        bool ReturnBool = false;

        if (RetrieveButtonViaIndexM(RetrieveButtonIndexViaStringM(ButtonName, 0)) == ButtonStates.FramePressed || RetrieveButtonViaIndexM(RetrieveButtonIndexViaStringM(ButtonName, 0)) == ButtonStates.Pressed)
        {
            ReturnBool = true;
        }

        return ReturnBool;
    }
    public bool CheckIfButtonPressedM(int ButtonIndex)
    {
        bool ReturnBool = false;

        if (RetrieveButtonViaIndexM(ButtonIndex) == ButtonStates.FramePressed || RetrieveButtonViaIndexM(ButtonIndex) == ButtonStates.Pressed)
        {
            ReturnBool = true;
        }

        return ReturnBool;
    }
    #endregion
    #region BUTTON UP
    /// <summary>
    /// Up means FrameReleased only, which is true for one state update after release.
    /// </summary>
    public bool CheckIfButtonUpM(string ButtonName, int Alternativer)
    {
        bool ReturnBool = false;

        if (RetrieveButtonViaIndexM(RetrieveButtonIndexViaStringM(ButtonName, Alternativer)) == ButtonStates.FrameReleased)
        {
            ReturnBool = true;
        }

        return ReturnBool;
    }
    public bool CheckIfButtonUpM(string ButtonName)
    {
        bool ReturnBool = false;

        if (RetrieveButtonViaIndexM(RetrieveButtonIndexViaStringM(ButtonName, 0)) == ButtonStates.FrameReleased)
        {
            ReturnBool = true;
        }

        return ReturnBool;
    }
    public bool CheckIfButtonUpM(int ButtonIndex)
    {
        bool ReturnBool = false;

        if (RetrieveButtonViaIndexM(ButtonIndex) == ButtonStates.FrameReleased)
        {
            ReturnBool = true;
        }

        return ReturnBool;
    }
    #endregion
    #region BUTTON UNPRESSED
    /// <summary>
    /// True for FrameReleased and Unpressed, the complement of CheckIfButtonPressedM for the same
    /// name and alternative.
    /// </summary>
    public bool CheckIfButtonUnpressedM(string ButtonName, int Alternativer)
    {
        bool ReturnBool = false;

        if (RetrieveButtonViaIndexM(RetrieveButtonIndexViaStringM(ButtonName, Alternativer)) == ButtonStates.FrameReleased || RetrieveButtonViaIndexM(RetrieveButtonIndexViaStringM(ButtonName, Alternativer)) == ButtonStates.Unpressed)
        {
            ReturnBool = true;
        }

        return ReturnBool;
    }
    public bool CheckIfButtonUnpressedM(string ButtonName)
    {
        bool ReturnBool = false;

        if (RetrieveButtonViaIndexM(RetrieveButtonIndexViaStringM(ButtonName, 0)) == ButtonStates.FrameReleased || RetrieveButtonViaIndexM(RetrieveButtonIndexViaStringM(ButtonName, 0)) == ButtonStates.Unpressed)
        {
            ReturnBool = true;
        }

        return ReturnBool;
    }
    /// <summary>
    /// An index outside 0 to 22 reads as Unpressed, so this returns true for it.
    /// </summary>
    public bool CheckIfButtonUnpressedM(int ButtonIndex)
    {
        bool ReturnBool = false;

        if (RetrieveButtonViaIndexM(ButtonIndex) == ButtonStates.FrameReleased || RetrieveButtonViaIndexM(ButtonIndex) == ButtonStates.Unpressed)
        {
            ReturnBool = true;
        }

        return ReturnBool;
    }
    #endregion

    #region INPUT RETREIVERS
    #region RETRIEVE BUTTON VIA INDEX

    /// <summary>
    /// Indexes 0 to 16, 21 and 22 each read their own state. Indexes 17 to 20 read the merged
    /// InteractState, JumpState, BackState and AcceptState again, because the second actions share
    /// those fields. Any other index returns Unpressed.
    /// </summary>
    ButtonStates RetrieveButtonViaIndexM(int ButtonIndex)
    {
        ButtonStates ReturnState = ButtonStates.Unpressed;

        switch (ButtonIndex)
        {
            case 0: //Jump
                {
                    ReturnState = JumpState;
                    break;
                }
            case 1: //Accept
                {
                    ReturnState = AcceptState;
                    break;
                }
            case 2: //Combat Jump
                {
                    ReturnState = CombatJumpState;
                    break;
                }
            case 3: //Interact
                {
                    ReturnState = InteractState;
                    break;
                }
            case 4: //Sword
                {
                    ReturnState = SwordState;
                    break;
                }
            case 5: //Back
                {
                    ReturnState = BackState;
                    break;
                }
            case 6: //Hammer
                {
                    ReturnState = HammerState;
                    break;
                }
            case 7: //Call HUD and Potion
                {
                    ReturnState = CallHudAndPotionState;
                    break;
                }
            case 8: //Slingshot
                {
                    ReturnState = SlingshotState;
                    break;
                }
            case 9: //Elizabeth
                {
                    ReturnState = ElizabethState;
                    break;
                }
            case 10: //Shield
                {
                    ReturnState = ShieldState;
                    break;
                }
            case 11: //Light
                {
                    ReturnState = LightState;
                    break;
                }
            case 12: //Rush 01
                {
                    ReturnState = Rush1State;
                    break;
                }
            case 13: //Rush 02
                {
                    ReturnState = Rush2State;
                    break;
                }
            case 14: //Bribe
                {
                    ReturnState = BribeState;
                    break;
                }
            case 15: //Inventory
                {
                    ReturnState = InventoryState;
                    break;
                }
            case 16: //Pause
                {
                    ReturnState = PauseState;
                    break;
                }
            case 17: //Interact2
                {
                    ReturnState = InteractState;
                    break;
                }
            case 18: //Jump 2
                {
                    ReturnState = JumpState;
                    break;
                }
            case 19: //Back 2
                {
                    ReturnState = BackState;
                    break;
                }
            case 20: //Accept 2
                {
                    ReturnState = AcceptState;
                    break;
                }
            case 21: //WALK KEY
                {
                    ReturnState = WalkKeyState;
                    break;
                }
            case 22: //COMBAT POTION KEY
                {
                    ReturnState = CombatPotionState;
                    break;
                }
        }

        return ReturnState;
    }

    #endregion
    #region RETRIEVE INDEX VIA STRING

    /// <summary>
    /// Maps a joystick button or trigger name plus an alternative number to a state index for
    /// RetrieveButtonViaIndexM. A name or alternative without a case returns 0, the Jump index. For
    /// example, ("joystick button 1", 2) returns 0.
    /// </summary>
    int RetrieveButtonIndexViaStringM(string ButtonName, int Alternative)
    {
        int ReturnIndex = 0;

        switch (ButtonName)
        {
            // This name offers five alternatives. 0 gives Accept (1), 1 gives Jump (0) and 2 gives
            // CombatJump (2). 3 gives index 18 and 4 gives index 20, which alias Jump and Accept.
            case "joystick button 0":
                {
                    if (Alternative == 0)
                    {
                        ReturnIndex = 1;
                        break;
                    }
                    else if (Alternative == 1)
                    {
                        ReturnIndex = 0;
                        break;
                    }
                    else if (Alternative == 2)
                    {
                        ReturnIndex = 2;
                        break;
                    }
                    else if (Alternative == 3)
                    {
                        ReturnIndex = 18;
                        break;
                    }
                    else if (Alternative == 4)
                    {
                        ReturnIndex = 20;
                        break;
                    }
                    else break;
                }
            case "joystick button 1":
                {
                    if (Alternative == 0)
                    {
                        ReturnIndex = 5;
                        break;
                    }
                    else if (Alternative == 1)
                    {
                        ReturnIndex = 6;
                        break;
                    }
                    else break;
                }
            case "joystick button 2":
                {
                    if (Alternative == 0)
                    {
                        ReturnIndex = 3;
                        break;
                    }
                    else if (Alternative == 1)
                    {
                        ReturnIndex = 4;
                        break;
                    }
                    else if (Alternative == 2)
                    {
                        ReturnIndex = 17;
                        break;
                    }
                    else break;
                }
            case "joystick button 3":
                {
                    if (Alternative == 0)
                    {
                        ReturnIndex = 7;
                        break;
                    }
                    else if (Alternative == 1)
                    {
                        ReturnIndex = 8;
                        break;
                    }
                    else break;
                }
            // Only alternative 0 gives 9; any other alternative leaves the default 0.
            case "LT axis":
                {
                    if (Alternative == 0)
                    {
                        ReturnIndex = 9;
                    }
                    else break;

                    break;
                }                
            // Every alternative gives 10.
            case "RT axis":
                {
                    ReturnIndex = 10;
                    break;
                }
            case "joystick button 4":
                {
                    if (Alternative == 0)
                    {
                        ReturnIndex = 11;
                        break;
                    }
                    else if (Alternative == 1)
                    {
                        ReturnIndex = 12;
                        break;
                    }
                    else break;
                }
            // Every alternative gives 13, because the assignment after the if runs regardless of
            // the alternative.
            case "joystick button 5":
                {
                    if (Alternative == 0)
                    {
                        ReturnIndex = 13;
                    }
                    ReturnIndex = 13;
                    break;
                }
            case "joystick button 6":
                {
                    if (Alternative == 0)
                    {
                        ReturnIndex = 14;
                        break;
                    }
                    else if (Alternative == 1)
                    {
                        ReturnIndex = 15;
                        break;
                    }
                    else break;
                }
            // Every alternative gives 16, the Pause index.
            case "joystick button 7":
                {
                    ReturnIndex = 16;
                    break;
                }
        }

        return ReturnIndex;
    }

    #endregion
    #region UPDATING

    /// <summary>
    /// Copies the given vectors into the public fields. The change check gives the same result as a
    /// direct assignment.
    /// </summary>
    void UpdateInputVectsM(Vector2 Primary, Vector2 Secondary)
    {
        if(PrimaryInputVector != Primary)
        {
            PrimaryInputVector = Primary;
        }
        if(SecondaryInputVector != Secondary)
        {
            SecondaryInputVector = Secondary;
        }
    }
    #endregion
    #region LISTS

    /// <summary>
    /// Rewrites each raw control path into a device-tagged label and folds stick and d-pad
    /// direction children into their parent. "/Keyboard/space" becomes "&lt;Keyboard&gt;/space".
    /// "/Gamepad/leftStick" followed by "/Gamepad/leftStick/x" and "/Gamepad/leftStick/up" becomes
    /// "&lt;GamePad&gt;/leftStick/Up", and those two child entries are removed.
    /// </summary>
    void InputsListClearingM(ref List<string> Lister)
    {
        if (Lister.Count > 0)
        {
            for (int i = 0; i < Lister.Count; i++)
            {
                if (Lister[i].Length > 0)
                {
                    // The keyboard's anyKey control is actuated together with every pressed key,
                    // so its entry is dropped rather than labelled.
                    if (Lister[i].Contains("anyKey"))
                    {
                        Lister.RemoveAt(i);
                    }
                    // Both are reset for each entry. DirFinderM sets DirectionalIterationsFound to
                    // the number of following entries to drop.
                    int DirectionalIterationsFound = 0;
                    bool FoundConfirmator = false; 

                    List<string> FollowingEntries = new List<string>();
                    // A copy of the entries after i, taken before this entry is rewritten.
                    // DirFinderM trims the strings in this copy, so Lister's own entries stay
                    // intact until RemoveRange.
                    FollowingEntries.AddRange(Lister.GetRange(i + 1, Lister.Count - 1 - i));

                    for(int a = 0; a < Lister[i].Length; a++)
                    {
                        if (!FoundConfirmator)
                        {
                            if (Lister[i][a].ToString() == "/")
                            {
                                // Replaces everything from the first slash up to the last slash
                                // with a tag. A device name containing "Keybo" becomes <Keyboard>,
                                // and any other device becomes <GamePad>. For a child path such as
                                // "/Gamepad/leftStick/up", the parent segment is replaced too,
                                // leaving "<GamePad>/up".
                                Lister[i] = Lister[i].Replace(Lister[i].Substring(a, Lister[i].LastIndexOf("/") - a), "<" + (Lister[i].Contains("Keybo") ? "Keyboard" : "GamePad") + ">");
                                // Only the first slash triggers the rewrite; later characters are
                                // passed over.
                                FoundConfirmator = true;
                            }
                        }
                    }

                    // Actuating a stick or d-pad also actuates its direction sub-controls, and
                    // those follow it in the list. The first direction found names the direction,
                    // and RemoveRange deletes the entries up to and including that match. A stick
                    // press (leftStickPress, rightStickPress) is a button and keeps its name.
                    if((Lister[i].Contains("leftStick") || Lister[i].Contains("rightStick")) && !Lister[i].Contains("StickPress"))
                    {
                        // If no following entry names a direction, DirFinderM returns its default
                        // Up and leaves the count at 0. "/Up" is then appended and nothing is
                        // removed.
                        switch (DirFinderM(FollowingEntries, ref DirectionalIterationsFound))
                        {
                            case DirectionalFinds.Up:
                                {
                                    Lister[i] += "/Up";
                                    break;
                                }
                            case DirectionalFinds.Down:
                                {
                                    Lister[i] +="/Down";
                                    break;
                                }
                            case DirectionalFinds.Left:
                                {
                                    Lister[i] += "/Left";
                                    break;
                                }
                            case DirectionalFinds.Right:
                                {
                                    Lister[i] += "/Right";
                                    break;
                                }
                        }

                        Lister.RemoveRange(i + 1, DirectionalIterationsFound);
                    }
                    // "dpad" is renamed to "D-Pad" before the direction is appended, so
                    // "<GamePad>/dpad" becomes "<GamePad>/D-Pad/Left" when a left child follows
                    // it.
                    if (Lister[i].Contains("dpad"))
                    {
                        Lister[i] = Lister[i].Replace("dpad", "D-Pad");
                        switch (DirFinderM(FollowingEntries, ref DirectionalIterationsFound))
                        {
                            case DirectionalFinds.Up:
                                {
                                    Lister[i] += "/Up";
                                    break;
                                }
                            case DirectionalFinds.Down:
                                {
                                    Lister[i] += "/Down";
                                    break;
                                }
                            case DirectionalFinds.Left:
                                {
                                    Lister[i] += "/Left";
                                    break;
                                }
                            case DirectionalFinds.Right:
                                {
                                    Lister[i] += "/Right";
                                    break;
                                }
                        }

                        Lister.RemoveRange(i + 1, DirectionalIterationsFound);
                    }
                }
            }
        }       
    }

    /// <summary>
    /// Scans entries in order and stops at the first that names a direction. FoundAt becomes that
    /// entry's position plus one, which is how many entries the caller removes. Within one entry,
    /// up is tested before down, left and right. The entries are edited in place in the list passed
    /// in.
    /// </summary>
    DirectionalFinds DirFinderM(List<string> Entries, ref int FoundAt)
    {
        DirectionalFinds ReturnFind = DirectionalFinds.Up;        

        for(int i = 0; i < Entries.Count; i++)
        {
            bool FoundConfirmator = false;

            // The stick names are cut out first because "leftStick" and "rightStick" contain
            // "left" and "right" and would otherwise match those directions.
            Entries[i] = RemoveInstanceFromWordM("leftStick", Entries[i]);
            Entries[i] = RemoveInstanceFromWordM("rightStick", Entries[i]);

            // Keeps the text from the first slash on. Raw control paths already start with a
            // slash, so they pass through unchanged.
            Entries[i] = Entries[i].Substring(Entries[i].IndexOf("/"));

            if (Entries[i].Contains("up"))
            {
                ReturnFind = DirectionalFinds.Up;
                FoundConfirmator = true;
            }
            else if (Entries[i].Contains("down"))
            {
                ReturnFind = DirectionalFinds.Down;
                FoundConfirmator = true;
            }
            else if (Entries[i].Contains("left"))
            {
                ReturnFind = DirectionalFinds.Left;
                FoundConfirmator = true;
            }
            else if (Entries[i].Contains("right"))
            {
                ReturnFind = DirectionalFinds.Right;
                FoundConfirmator = true;
            }

            if (FoundConfirmator)
            {
                FoundAt = i + 1;
                break;
            }
        }

        return ReturnFind;
    }

    /// <summary>
    /// Removes only the first occurrence. "/Gamepad/leftStick/left" with Part "leftStick" becomes
    /// "/Gamepad//left".
    /// </summary>
    string RemoveInstanceFromWordM(string Part, string ModString)
    {
        if(ModString.Contains(Part))
        {
            ModString = ModString.Remove(ModString.IndexOf(Part), Part.Length);
        }
        return ModString;
    }

    /// <summary>
    /// Turns a binding path into a label. For example "&lt;Keyboard&gt;/space" becomes "Space":
    /// Substring(IndexOf("&gt;") + 2) skips both "&gt;" and "/", and the first letter is then
    /// upper-cased. Input of three characters or fewer, or input without a Keyboard, Gamepad or
    /// GamePad tag, is returned unchanged.
    /// </summary>
    public string InputNameClearingM(string BaseInput)
    {
        string ReturnInput = BaseInput;

        bool FoundConfirmator = false;

        if(BaseInput.Length > 3)
        {
            if (BaseInput.Contains("Keyboard") || BaseInput.Contains("Gamepad") || BaseInput.Contains("GamePad"))
            {
                for (int a = 0; a < ReturnInput.Length; a++)
                {
                    if (!FoundConfirmator)
                    {
                        if (ReturnInput[a].ToString() == "/")
                        {
                            FoundConfirmator = true;
                        }
                    }

                    // The part after the first '>' is kept as it is, apart from its first letter.
                    // "<GamePad>/leftStick/Up" becomes "LeftStick/Up", and "<GamePad>/D-Pad/Left"
                    // becomes "D-Pad/Left".
                    if (ReturnInput.Contains(">"))
                    {
                        ReturnInput = ReturnInput.Substring(ReturnInput.IndexOf(">") + 2);
                        ReturnInput = ReturnInput[0].ToString().ToUpper() + ReturnInput.Substring(1);
                        break;
                    }
                }
            }            
        }

        return ReturnInput;
    }

    /// <summary>
    /// Reverses InputNameClearingM for a label shown in the binding UI and adds the device prefix.
    /// In Controller mode, "Left Stick/Up" becomes "leftStick/Up", then "leftStick/up", then
    /// "&lt;Gamepad&gt;/leftStick/up". "D-Pad/Left" becomes "dpad/left". A label of one or two
    /// characters is only lower-cased, so in Keyboard mode "W" becomes "&lt;Keyboard&gt;/w".
    /// </summary>
    public string InputNameDirtyM(string BaseInput, KeyBindingCanvasManagerScr.ControlModes Moder)
    {
        string ReturnInput = BaseInput;

        #region CLEANING
        if(ReturnInput.Length <= 2)
        {
            ReturnInput = ReturnInput.ToLower();
        }
        else
        {
            // Only the first space is handled. The word before it is lower-cased, the space
            // dropped and the next letter upper-cased, so "Right Shift" turns into "rightShift".
            if (ReturnInput.Contains(" "))
            {
                //"Left Stick"
                ReturnInput = ReturnInput.Substring(0, ReturnInput.IndexOf(" ")).ToLower() + ReturnInput.Substring(ReturnInput.IndexOf(" ") + 1, 1).ToUpper() + ReturnInput.Substring(ReturnInput.IndexOf(" ") + 2);
            }
            // Lower-cases everything from the last slash on, which covers a direction suffix such
            // as "/Up".
            if (ReturnInput.Contains("/"))
            {
                ReturnInput = ReturnInput.Substring(0, ReturnInput.LastIndexOf("/")) + ReturnInput.Substring(ReturnInput.LastIndexOf("/")).ToLower();
            }
            if (ReturnInput.Contains("D-P"))
            {
                ReturnInput = ReturnInput.Replace("D-P", "dp");
            }
        }
        #endregion
        #region PREFIXING
        // Keyboard mode uses the <Keyboard> tag and Controller mode uses <Gamepad>, with that
        // capitalisation. This differs from the <GamePad> label tag that InputsListClearingM
        // writes.
        switch (Moder)
        {
            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                {
                    ReturnInput = "<Keyboard>/" + ReturnInput;
                    break;
                }
            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                {
                    ReturnInput = "<Gamepad>/" + ReturnInput;
                    break;
                }
        }
        #endregion
        
        return ReturnInput;
    }

    /// <summary>
    /// Collects the path of every control actuated above 0.1, on every device whose name does not
    /// contain "Mouse". The device-level check skips idle devices before their controls are walked.
    /// Parent controls and their children are both listed, so a pushed stick appears together with
    /// its axis and direction children, which InputsListClearingM relies on.
    /// </summary>
    public List<string> GetAllInputsListM()
    {
        List<string> ReturnList = new List<string>();
        if(InputSystem.devices.Count > 0)
        {            
            for (int i = 0; i < InputSystem.devices.Count; i++)
            {
                if (!InputSystem.devices[i].name.Contains("Mouse"))
                {
                    if (InputSystem.devices[i].IsActuated(0.1f))
                    {
                        for (int a = 0; a < InputSystem.devices[i].allControls.Count; a++)
                        {
                            if (InputSystem.devices[i].allControls[a].IsActuated(0.1f))
                            {
                                ReturnList.Add(InputSystem.devices[i].allControls[a].path);
                            }
                        }
                    }
                }
            }
        }
        return ReturnList;
    }

    /// <summary>
    /// Lists the paths of keys currently held on Keyboard.current. A keyboard must be present.
    /// </summary>
    public List<string> GetAllKeyboardInputsListM()
    {
        List<string> ReturnList = new List<string>();
        if (Keyboard.current.allKeys.Count > 0)
        {
            for (int i = 0; i < Keyboard.current.allKeys.Count; i++)
            {
                if (Keyboard.current.allKeys[i].isPressed)
                {
                    ReturnList.Add(Keyboard.current.allKeys[i].path);
                }
            }
        }
        return ReturnList;
    }
    #endregion
    #endregion
    #endregion
    #region INSTANCERS
    #region INPUT PERFORMERS
    /// <summary>
    /// Advances SwitchState one stage from an action phase. Started and Performed move Unpressed or
    /// FrameReleased to FramePressed, and FramePressed to Pressed. Waiting and Disabled move
    /// FramePressed or Pressed to FrameReleased, and FrameReleased to Unpressed. A tap seen as
    /// Started, Performed, Waiting, Waiting gives FramePressed, Pressed, FrameReleased, Unpressed.
    /// </summary>
    void InputStateSwitchingM(ref ButtonStates SwitchState, InputActionPhase Phaser)
    {
        switch (Phaser)
        {
            case InputActionPhase.Canceled:
                {
                    // Canceled lands on FrameReleased from any state, including Unpressed. The
                    // next Waiting then returns the state to Unpressed.
                    StateMakerM(ref SwitchState, ButtonStates.FrameReleased);

                    break;
                }
            case InputActionPhase.Disabled:
                {
                    if (SwitchState == ButtonStates.FramePressed || SwitchState == ButtonStates.Pressed)
                    {
                        StateMakerM(ref SwitchState, ButtonStates.FrameReleased);
                    }
                    else if (SwitchState == ButtonStates.FrameReleased)
                    {
                        StateMakerM(ref SwitchState, ButtonStates.Unpressed);
                    }

                    break;
                }
            case InputActionPhase.Performed:
                {
                    if (SwitchState == ButtonStates.Unpressed || SwitchState == ButtonStates.FrameReleased)
                    {
                        StateMakerM(ref SwitchState, ButtonStates.FramePressed);
                    }
                    else if (SwitchState == ButtonStates.FramePressed)
                    {
                        StateMakerM(ref SwitchState, ButtonStates.Pressed);
                    }

                    break;
                }
            case InputActionPhase.Started:
                {
                    if (SwitchState == ButtonStates.Unpressed || SwitchState == ButtonStates.FrameReleased)
                    {
                        StateMakerM(ref SwitchState, ButtonStates.FramePressed);
                    }
                    else if (SwitchState == ButtonStates.FramePressed)
                    {
                        StateMakerM(ref SwitchState, ButtonStates.Pressed);
                    }

                    break;
                }
            case InputActionPhase.Waiting:
                {
                    if (SwitchState == ButtonStates.FramePressed || SwitchState == ButtonStates.Pressed)
                    {
                        StateMakerM(ref SwitchState, ButtonStates.FrameReleased);
                    }
                    else if (SwitchState == ButtonStates.FrameReleased)
                    {
                        StateMakerM(ref SwitchState, ButtonStates.Unpressed);
                    }

                    break;
                }
        }
    }
    /// <summary>
    /// Type-aware version of the phase overload. For Button actions, Performed sets Pressed
    /// directly, and only Started passes through FramePressed. For PassThrough actions, only
    /// Waiting and Performed change anything. Value actions leave the state unchanged.
    /// </summary>
    void InputStateSwitchingM(ref ButtonStates SwitchState, InputAction Actioner)
    {
        InputActionPhase Phase = Actioner.phase;
        if (Actioner.type == InputActionType.Button)
        {
            switch (Phase)
            {
                case InputActionPhase.Canceled:
                    {
                        StateMakerM(ref SwitchState, ButtonStates.FrameReleased);

                        break;
                    }
                case InputActionPhase.Disabled:
                    {
                        if (SwitchState == ButtonStates.FramePressed || SwitchState == ButtonStates.Pressed)
                        {
                            StateMakerM(ref SwitchState, ButtonStates.FrameReleased);
                        }
                        else if (SwitchState == ButtonStates.FrameReleased)
                        {
                            StateMakerM(ref SwitchState, ButtonStates.Unpressed);
                        }

                        break;
                    }
                case InputActionPhase.Performed:
                    {
                        StateMakerM(ref SwitchState, ButtonStates.Pressed);

                        break;
                    }
                case InputActionPhase.Started:
                    {
                        if (SwitchState == ButtonStates.Unpressed || SwitchState == ButtonStates.FrameReleased)
                        {
                            StateMakerM(ref SwitchState, ButtonStates.FramePressed);
                        }
                        else if (SwitchState == ButtonStates.FramePressed)
                        {
                            StateMakerM(ref SwitchState, ButtonStates.Pressed);
                        }
                        break;
                    }
                case InputActionPhase.Waiting:
                    {
                        if (SwitchState == ButtonStates.FramePressed || SwitchState == ButtonStates.Pressed)
                        {
                            StateMakerM(ref SwitchState, ButtonStates.FrameReleased);
                        }
                        else if (SwitchState == ButtonStates.FrameReleased)
                        {
                            StateMakerM(ref SwitchState, ButtonStates.Unpressed);
                        }

                        break;
                    }
            }
        }
        else if (Actioner.type == InputActionType.PassThrough)
        {
            // Waiting moves FramePressed or Pressed to FrameReleased and anything else to
            // Unpressed, so FrameReleased lasts exactly one call.
            if(Phase == InputActionPhase.Waiting)
            {
                if (SwitchState == ButtonStates.FramePressed || SwitchState == ButtonStates.Pressed)
                {
                    StateMakerM(ref SwitchState, ButtonStates.FrameReleased);
                }
                else
                {
                    StateMakerM(ref SwitchState, ButtonStates.Unpressed);
                }
            }
            else if(Phase == InputActionPhase.Performed)
            {
                // From FramePressed or Pressed this gives Pressed, so a held pass-through control
                // reads FramePressed once and then Pressed.
                if (SwitchState == ButtonStates.Unpressed || SwitchState == ButtonStates.FrameReleased)
                {
                    StateMakerM(ref SwitchState, ButtonStates.FramePressed);
                }
                else
                {
                    StateMakerM(ref SwitchState, ButtonStates.Pressed);
                }
            }
        }
    }

    /// <summary>
    /// Assigns only on change, which is equivalent to a plain assignment.
    /// </summary>
    void StateMakerM(ref ButtonStates Stater, ButtonStates ToStater)
    {
        if(Stater != ToStater)
        {
            Stater = ToStater;
        }
    }
    #endregion
    #endregion
    #region OVERRIDERS

    #region INPUT MODIFIER
    /// <summary>
    /// Overrides one part of a group of bindings and re-applies the others with their current
    /// effective paths, so they keep their present overrides. With StartingIndex 5 and
    /// DifferentIndex 3, binding 8 gets DifferentInput and bindings 5, 6 and 7 are re-applied.
    /// Actioner needs at least StartingIndex + 4 bindings.
    /// </summary>
    void ApplyDirectionalOverridesM(int StartingIndex, int DifferentIndex, string DifferentInput, ref InputAction Actioner)
    {
        List<string> Paths = new List<string>();
        for(int i = 0; i < 4 ;i++)
        {
            Paths.Add(Actioner.bindings[StartingIndex + i].effectivePath);
        }
        for (int i = 0; i < Paths.Count; i++)
        {
            // An empty effective path falls back to the authored path, so that no binding is
            // re-applied with empty text.
            if (Paths[i] == null || Paths[i] == "")
            {
                Paths[i] = Actioner.bindings[StartingIndex + i].path;
            }
        }

        Actioner.ApplyBindingOverride(StartingIndex + DifferentIndex, DifferentInput);
        for (int i = 0; i < 4; i++)
        {            
            if (i != DifferentIndex)
            {
                Actioner.ApplyBindingOverride(StartingIndex + i, Paths[i]);
            }
        }
    }
    #endregion

    #region INPUT RETRIEVERS etc
    /// <summary>
    /// Preference keys are built from the prefix, the action name, a slash, and Keyboard or
    /// Controller. Pass-through actions add a further slash and an axis number. An action named
    /// Jump stores under "CustomInput/Jump/Keyboard", and part 3 of a controller composite stores
    /// under "CustomInput/&lt;name&gt;/Controller/3".
    /// </summary>
    const string CustomInputPrefPrefix = "CustomInput/";
    const string CustomInputPrefKeyboardSufix = "Keyboard";
    const string CustomInputPrefControllerSufix = "Controller";

    /// <summary>
    /// Walks the map's actions and writes an empty preference for each binding slot. Button actions
    /// write one key per binding, the first as Keyboard and every later one as Controller.
    /// Pass-through actions write axis keys 1 to 4 per binding, so bindings after the first rewrite
    /// the same Controller keys. Value actions are skipped.
    /// </summary>
    public void RestoreDefaultInputsM()
    {
        for (int i = 0; i < Inputter.CustomMap.Get().actions.Count; i++)
        {
            switch (Inputter.CustomMap.Get().actions[i].type)
            {
                case InputActionType.Button:
                    {
                        for (int b = 0; b < Inputter.CustomMap.Get().actions[i].bindings.Count; b++)
                        {
                            string PrefSufix = "";
                            KeyBindingCanvasManagerScr.ControlModes Moder = KeyBindingCanvasManagerScr.ControlModes.Keyboard;
                            if (b == 0)
                            {
                                PrefSufix = CustomInputPrefKeyboardSufix;
                            }
                            else
                            {
                                PrefSufix = CustomInputPrefControllerSufix;
                                Moder = KeyBindingCanvasManagerScr.ControlModes.Controller;
                            }

                            PlayerPrefs.SetString(CustomInputPrefPrefix + Inputter.CustomMap.Get().actions[i].name + "/" + PrefSufix, "");
                            // The action's position in the map is passed as ModifyInputViaIndexM's
                            // Indexer. That switch's numbering therefore has to follow the map's
                            // action order for the intended action to be addressed.
                            ModifyInputViaIndexM(i, Moder, null, 0);
                        }
                        break;
                    }
                case InputActionType.PassThrough:
                    {
                        for (int b = 0; b < Inputter.CustomMap.Get().actions[i].bindings.Count; b++)
                        {
                            // Axis parts are numbered 1 to 4, matching the AxisIndex that
                            // ModifyInputViaIndexM adds to the composite's start index.
                            for (int AxisIndex = 1; AxisIndex <= 4; AxisIndex++)
                            {
                                string PrefSufix = "";
                                KeyBindingCanvasManagerScr.ControlModes Moder = KeyBindingCanvasManagerScr.ControlModes.Keyboard;
                                if (b == 0)
                                {
                                    PrefSufix = CustomInputPrefKeyboardSufix;
                                }
                                else
                                {
                                    PrefSufix = CustomInputPrefControllerSufix;
                                    Moder = KeyBindingCanvasManagerScr.ControlModes.Controller;
                                }

                                PlayerPrefs.SetString(CustomInputPrefPrefix + Inputter.CustomMap.Get().actions[i].name + "/" + PrefSufix + "/" + AxisIndex, "");
                                ModifyInputViaIndexM(i, Moder, null, AxisIndex);
                            }
                        }
                        break;
                    }
                case InputActionType.Value:
                    {
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Returns the authored default path as a label, not the overridden one. Button actions use
    /// binding 0 for keyboard and 1 for controller. PassThrough actions use the part that
    /// ModifyInputViaIndexM overrides: binding AxisIndex for keyboard, 5 + AxisIndex for
    /// controller. Value actions, or an unknown Indexer with a fresh unbound action, return "".
    /// </summary>
    public string RetrieveDefaultInputDisplayViaIndexM(int Indexer, KeyBindingCanvasManagerScr.ControlModes Moder, int AxisIndex)
    {
        string ReturnString = "";

        InputAction TargetAction = new InputAction();
        // Indexer numbering: 0 and 1 are the movement axes and 2 to 24 are the button actions.
        // InputOverridePrefStringRetrieverM, SetInputPrefM and ModifyInputViaIndexM use the same
        // scheme, but RetrieveButtonViaIndexM does not.
        switch (Indexer)
        {
            case 0:
                {
                    TargetAction = Inputter.CustomMap.PrimaryMovementAxis;
                    break;
                }
            case 1:
                {
                    TargetAction = Inputter.CustomMap.SecondaryMovementAxis;
                    break;
                }
            case 2:
                {
                    TargetAction = Inputter.CustomMap.Jump;
                    break;
                }
            case 3:
                {
                    TargetAction = Inputter.CustomMap.Accept;
                    break;
                }
            case 4:
                {
                    TargetAction = Inputter.CustomMap.CombatJump;
                    break;
                }
            case 5:
                {
                    TargetAction = Inputter.CustomMap.Interact;
                    break;
                }
            case 6:
                {
                    TargetAction = Inputter.CustomMap.Sword;
                    break;
                }
            case 7:
                {
                    TargetAction = Inputter.CustomMap.Back;
                    break;
                }
            case 8:
                {
                    TargetAction = Inputter.CustomMap.Hammer;
                    break;
                }
            case 9:
                {
                    TargetAction = Inputter.CustomMap.CallHUDPotion;
                    break;
                }
            case 10:
                {
                    TargetAction = Inputter.CustomMap.Slingshot;
                    break;
                }
            case 11:
                {
                    TargetAction = Inputter.CustomMap.Elizabeth;
                    break;
                }
            case 12:
                {
                    TargetAction = Inputter.CustomMap.Shield;
                    break;
                }
            case 13:
                {
                    TargetAction = Inputter.CustomMap.Light;
                    break;
                }
            case 14:
                {
                    TargetAction = Inputter.CustomMap.Rush1;
                    break;
                }
            case 15:
                {
                    TargetAction = Inputter.CustomMap.Rush2;
                    break;
                }
            case 16:
                {
                    TargetAction = Inputter.CustomMap.Bribe;
                    break;
                }
            case 17:
                {
                    TargetAction = Inputter.CustomMap.Inventory;
                    break;
                }
            case 18:
                {
                    TargetAction = Inputter.CustomMap.Pause;
                    break;
                }
            case 19:
                {
                    TargetAction = Inputter.CustomMap.Interact2;
                    break;
                }
            case 20:
                {
                    TargetAction = Inputter.CustomMap.Jump2;
                    break;
                }
            case 21:
                {
                    TargetAction = Inputter.CustomMap.Back2;
                    break;
                }
            case 22:
                {
                    TargetAction = Inputter.CustomMap.Accept2;
                    break;
                }
            case 23:
                {
                    TargetAction = Inputter.CustomMap.WalkHoldKey;
                    break;
                }
            case 24:
                {
                    TargetAction = Inputter.CustomMap.CombatPotion;
                    break;
                }
        }
        // Any mode other than Keyboard is treated as controller.
        int Sorter = (Moder == KeyBindingCanvasManagerScr.ControlModes.Keyboard ? 0 : 1);
        switch (TargetAction.type)
        {
            case InputActionType.Button:
                {
                    ReturnString = InputNameClearingM(TargetAction.bindings[Sorter].path);
                    break;
                }
            case InputActionType.PassThrough:
                {
                    // Example: Controller mode with AxisIndex 3 reads binding 8, a part of the
                    // controller composite that starts at binding 5.
                    ReturnString = InputNameClearingM(TargetAction.bindings[(Sorter == 0 ? 0 : 5) + AxisIndex].path);
                    break;
                }
            case InputActionType.Value:
                {

                    break;
                }
        }

        return ReturnString;
    }

    /// <summary>
    /// Reads the stored override label for one action, using the key scheme described at the
    /// constants above. A key never written returns an empty string, the default of
    /// PlayerPrefs.GetString. Value actions and unknown indexes also return an empty string.
    /// </summary>
    public string InputOverridePrefStringRetrieverM(int Indexer, KeyBindingCanvasManagerScr.ControlModes Moder, int AxisIndex)
    {
        string ReturnString = "";

        // An unknown Indexer leaves this new unbound action in place. Its default type is Value,
        // so no preference is read.
        InputAction TargetAction = new InputAction();
        switch (Indexer)
        {
            case 0:
                {
                    TargetAction = Inputter.CustomMap.PrimaryMovementAxis;
                    break;
                }
            case 1:
                {
                    TargetAction = Inputter.CustomMap.SecondaryMovementAxis;
                    break;
                }
            case 2:
                {
                    TargetAction = Inputter.CustomMap.Jump;
                    break;
                }
            case 3:
                {
                    TargetAction = Inputter.CustomMap.Accept;
                    break;
                }
            case 4:
                {
                    TargetAction = Inputter.CustomMap.CombatJump;
                    break;
                }
            case 5:
                {
                    TargetAction = Inputter.CustomMap.Interact;
                    break;
                }
            case 6:
                {
                    TargetAction = Inputter.CustomMap.Sword;
                    break;
                }
            case 7:
                {
                    TargetAction = Inputter.CustomMap.Back;
                    break;
                }
            case 8:
                {
                    TargetAction = Inputter.CustomMap.Hammer;
                    break;
                }
            case 9:
                {
                    TargetAction = Inputter.CustomMap.CallHUDPotion;
                    break;
                }
            case 10:
                {
                    TargetAction = Inputter.CustomMap.Slingshot;
                    break;
                }
            case 11:
                {
                    TargetAction = Inputter.CustomMap.Elizabeth;
                    break;
                }
            case 12:
                {
                    TargetAction = Inputter.CustomMap.Shield;
                    break;
                }
            case 13:
                {
                    TargetAction = Inputter.CustomMap.Light;
                    break;
                }
            case 14:
                {
                    TargetAction = Inputter.CustomMap.Rush1;
                    break;
                }
            case 15:
                {
                    TargetAction = Inputter.CustomMap.Rush2;
                    break;
                }
            case 16:
                {
                    TargetAction = Inputter.CustomMap.Bribe;
                    break;
                }
            case 17:
                {
                    TargetAction = Inputter.CustomMap.Inventory;
                    break;
                }
            case 18:
                {
                    TargetAction = Inputter.CustomMap.Pause;
                    break;
                }
            case 19:
                {
                    TargetAction = Inputter.CustomMap.Interact2;
                    break;
                }
            case 20:
                {
                    TargetAction = Inputter.CustomMap.Jump2;
                    break;
                }
            case 21:
                {
                    TargetAction = Inputter.CustomMap.Back2;
                    break;
                }
            case 22:
                {
                    TargetAction = Inputter.CustomMap.Accept2;
                    break;
                }
            case 23:
                {
                    TargetAction = Inputter.CustomMap.WalkHoldKey;
                    break;
                }
            case 24:
                {
                    TargetAction = Inputter.CustomMap.CombatPotion;
                    break;
                }
        }
        switch (TargetAction.type)
        {
            case InputActionType.Button:
                {
                    // Button actions have one key per mode, and any mode other than Keyboard uses
                    // the Controller key.
                    ReturnString = PlayerPrefs.GetString(CustomInputPrefPrefix + TargetAction.name + "/" + (Moder == KeyBindingCanvasManagerScr.ControlModes.Keyboard ? CustomInputPrefKeyboardSufix : CustomInputPrefControllerSufix));
                    break;
                }
            case InputActionType.PassThrough:
                {
                    ReturnString = PlayerPrefs.GetString(CustomInputPrefPrefix + TargetAction.name + "/" + (Moder == KeyBindingCanvasManagerScr.ControlModes.Keyboard ? CustomInputPrefKeyboardSufix : CustomInputPrefControllerSufix) + "/" + AxisIndex);
                    break;
                }
            case InputActionType.Value:
                {
                    break;
                }
        }

        return ReturnString;
    }

    /// <summary>
    /// Stores the label under the same key that InputOverridePrefStringRetrieverM reads. It writes
    /// PlayerPrefs only and does not apply the binding; ModifyInputViaIndexM does that. Nothing is
    /// written for Value actions or unknown indexes.
    /// </summary>
    public void SetInputPrefM(int Indexer, string SetPreffer, KeyBindingCanvasManagerScr.ControlModes Moder, int AxisIndex)
    {
        string PrefSufix = Moder == KeyBindingCanvasManagerScr.ControlModes.Keyboard ? CustomInputPrefKeyboardSufix : CustomInputPrefControllerSufix;
        InputAction TargetAction = new InputAction();
        switch (Indexer)
        {
            case 0:
                {
                    TargetAction = Inputter.CustomMap.PrimaryMovementAxis;
                    break;
                }
            case 1:
                {
                    TargetAction = Inputter.CustomMap.SecondaryMovementAxis;
                    break;
                }
            case 2:
                {
                    TargetAction = Inputter.CustomMap.Jump;
                    break;
                }
            case 3:
                {
                    TargetAction = Inputter.CustomMap.Accept;
                    break;
                }
            case 4:
                {
                    TargetAction = Inputter.CustomMap.CombatJump;
                    break;
                }
            case 5:
                {
                    TargetAction = Inputter.CustomMap.Interact;
                    break;
                }
            case 6:
                {
                    TargetAction = Inputter.CustomMap.Sword;
                    break;
                }
            case 7:
                {
                    TargetAction = Inputter.CustomMap.Back;
                    break;
                }
            case 8:
                {
                    TargetAction = Inputter.CustomMap.Hammer;
                    break;
                }
            case 9:
                {
                    TargetAction = Inputter.CustomMap.CallHUDPotion;
                    break;
                }
            case 10:
                {
                    TargetAction = Inputter.CustomMap.Slingshot;
                    break;
                }
            case 11:
                {
                    TargetAction = Inputter.CustomMap.Elizabeth;
                    break;
                }
            case 12:
                {
                    TargetAction = Inputter.CustomMap.Shield;
                    break;
                }
            case 13:
                {
                    TargetAction = Inputter.CustomMap.Light;
                    break;
                }
            case 14:
                {
                    TargetAction = Inputter.CustomMap.Rush1;
                    break;
                }
            case 15:
                {
                    TargetAction = Inputter.CustomMap.Rush2;
                    break;
                }
            case 16:
                {
                    TargetAction = Inputter.CustomMap.Bribe;
                    break;
                }
            case 17:
                {
                    TargetAction = Inputter.CustomMap.Inventory;
                    break;
                }
            case 18:
                {
                    TargetAction = Inputter.CustomMap.Pause;
                    break;
                }
            case 19:
                {
                    TargetAction = Inputter.CustomMap.Interact2;
                    break;
                }
            case 20:
                {
                    TargetAction = Inputter.CustomMap.Jump2;
                    break;
                }
            case 21:
                {
                    TargetAction = Inputter.CustomMap.Back2;
                    break;
                }
            case 22:
                {
                    TargetAction = Inputter.CustomMap.Accept2;
                    break;
                }
            case 23:
                {
                    TargetAction = Inputter.CustomMap.WalkHoldKey;
                    break;
                }
            case 24:
                {
                    TargetAction = Inputter.CustomMap.CombatPotion;
                    break;
                }
        }
        switch (TargetAction.type)
        {         
            case InputActionType.Button:
                {              
                    PlayerPrefs.SetString(CustomInputPrefPrefix + TargetAction.name + "/" + PrefSufix, SetPreffer);
                    break;
                }
            case InputActionType.PassThrough:
                {
                    PlayerPrefs.SetString(CustomInputPrefPrefix + TargetAction.name + "/" + PrefSufix + "/" + AxisIndex, SetPreffer);                    
                    break;
                }
            case InputActionType.Value:
                {

                    break;
                }
        }
    }

    /// <summary>
    /// Applies one override chosen by Indexer, Moder and AxisIndex. Button actions use binding 0
    /// for Keyboard and binding 1 for Controller. On the keyboard side, the movement axes use
    /// binding AxisIndex. On the controller side, they override one composite part while
    /// re-applying its siblings. A null or empty override changes nothing.
    /// </summary>
    public void ModifyInputViaIndexM(int Indexer, KeyBindingCanvasManagerScr.ControlModes Moder, string ApplyingOverride, int AxisIndex)
    {
        // Text of one or two characters is upper-cased first, so "w" becomes "W".
        if(ApplyingOverride != null && ApplyingOverride.Length <= 2)
        {
            ApplyingOverride = ApplyingOverride.ToUpper();
        }

        #region INPUT DETECTIONS
        if (ApplyingOverride != null && ApplyingOverride != "")
        {
            switch (Indexer)
            {
                case 0:
                    {                        
                        switch (Moder)
                        {
                            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                                {
                                    // No sibling re-apply happens here. The keyboard parts follow
                                    // the composite at binding 0, so AxisIndex 1 to 4 addresses
                                    // binding 1 to 4 directly, and only that one binding changes.
                                    Inputter.CustomMap.PrimaryMovementAxis.ApplyBindingOverride(AxisIndex, ApplyingOverride);
                                    break;
                                }
                            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                                {
                                    // The controller composite is binding 5 and its parts are
                                    // bindings 6 to 9, with AxisIndex 1 to 4 choosing the part.
                                    // Example: AxisIndex 2 overrides binding 7 and re-applies
                                    // bindings 5, 6 and 8.
                                    int StartingIndex = 5;
                                    int DifferentIndex = AxisIndex;

                                    List<string> Paths = new List<string>();
                                    for (int i = 0; i < 4; i++)
                                    {
                                        Paths.Add(Inputter.CustomMap.PrimaryMovementAxis.bindings[StartingIndex + i].effectivePath);
                                    }
                                    // Same fallback as in ApplyDirectionalOverridesM: a part with
                                    // no effective path is re-applied with its authored path.
                                    for (int i = 0; i < Paths.Count; i++)
                                    {
                                        if (Paths[i] == null || Paths[i] == "")
                                        {
                                            Paths[i] = Inputter.CustomMap.PrimaryMovementAxis.bindings[StartingIndex + i].path;
                                        }
                                    }

                                    Inputter.CustomMap.PrimaryMovementAxis.ApplyBindingOverride(StartingIndex + DifferentIndex, ApplyingOverride);
                                    for (int i = 0; i < 4; i++)
                                    {
                                        if (i != DifferentIndex)
                                        {
                                            Inputter.CustomMap.PrimaryMovementAxis.ApplyBindingOverride(StartingIndex + i, Paths[i]);
                                        }
                                    }

                                    break;
                                }                                
                        }
                        break;
                    }
                case 1:
                    {
                        //SECONDARY MOVEMENT
                        switch (Moder)
                        {
                            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                                {
                                    Inputter.CustomMap.SecondaryMovementAxis.ApplyBindingOverride(AxisIndex, ApplyingOverride);
                                    break;
                                }
                            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                                {
                                    // Same layout as the primary axis, with the controller
                                    // composite at binding 5 and its parts after it.
                                    int StartingIndex = 5;
                                    int DifferentIndex = AxisIndex;

                                    List<string> Paths = new List<string>();
                                    for (int i = 0; i < 4; i++)
                                    {
                                        Paths.Add(Inputter.CustomMap.SecondaryMovementAxis.bindings[StartingIndex + i].effectivePath);
                                    }
                                    for (int i = 0; i < Paths.Count; i++)
                                    {
                                        if (Paths[i] == null || Paths[i] == "")
                                        {
                                            Paths[i] = Inputter.CustomMap.SecondaryMovementAxis.bindings[StartingIndex + i].path;
                                        }
                                    }

                                    Inputter.CustomMap.SecondaryMovementAxis.ApplyBindingOverride(StartingIndex + DifferentIndex, ApplyingOverride);
                                    for (int i = 0; i < 4; i++)
                                    {
                                        if (i != DifferentIndex)
                                        {
                                            Inputter.CustomMap.SecondaryMovementAxis.ApplyBindingOverride(StartingIndex + i, Paths[i]);
                                        }
                                    }

                                    break;
                                }
                        }
                        break;
                    }
                case 2:
                    {
                        //JUMP
                        switch (Moder)
                        {
                            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                                {
                                    // Keyboard slot 0 and controller slot 1 match the binding
                                    // order that RetrieveDefaultInputDisplayViaIndexM reads for
                                    // button actions.
                                    Inputter.CustomMap.Jump.ApplyBindingOverride(0, ApplyingOverride);
                                    break;
                                }
                            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                                {
                                    Inputter.CustomMap.Jump.ApplyBindingOverride(1, ApplyingOverride);
                                    break;
                                }
                        }
                        break;
                    }
                case 3:
                    {
                        //ACCEPT
                        switch (Moder)
                        {
                            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                                {
                                    Inputter.CustomMap.Accept.ApplyBindingOverride(0, ApplyingOverride);
                                    break;
                                }
                            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                                {
                                    Inputter.CustomMap.Accept.ApplyBindingOverride(1, ApplyingOverride);
                                    break;
                                }
                        }
                        break;
                    }
                case 4:
                    {
                        //COMBAT JUMP
                        switch (Moder)
                        {
                            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                                {
                                    Inputter.CustomMap.CombatJump.ApplyBindingOverride(0, ApplyingOverride);
                                    break;
                                }
                            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                                {
                                    Inputter.CustomMap.CombatJump.ApplyBindingOverride(1, ApplyingOverride);
                                    break;
                                }
                        }
                        break;
                    }
                case 5:
                    {
                        //INTERACT
                        switch (Moder)
                        {
                            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                                {
                                    Inputter.CustomMap.Interact.ApplyBindingOverride(0, ApplyingOverride);
                                    break;
                                }
                            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                                {
                                    Inputter.CustomMap.Interact.ApplyBindingOverride(1, ApplyingOverride);
                                    break;
                                }
                        }
                        break;
                    }
                case 6:
                    {
                        //SWORD
                        switch (Moder)
                        {
                            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                                {
                                    Inputter.CustomMap.Sword.ApplyBindingOverride(0, ApplyingOverride);
                                    break;
                                }
                            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                                {
                                    Inputter.CustomMap.Sword.ApplyBindingOverride(1, ApplyingOverride);
                                    break;
                                }
                        }
                        break;
                    }
                case 7:
                    {
                        //BACK
                        switch (Moder)
                        {
                            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                                {
                                    Inputter.CustomMap.Back.ApplyBindingOverride(0, ApplyingOverride);
                                    break;
                                }
                            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                                {
                                    Inputter.CustomMap.Back.ApplyBindingOverride(1, ApplyingOverride);
                                    break;
                                }
                        }
                        break;
                    }
                case 8:
                    {
                        //HAMMER
                        switch (Moder)
                        {
                            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                                {
                                    Inputter.CustomMap.Hammer.ApplyBindingOverride(0, ApplyingOverride);
                                    break;
                                }
                            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                                {
                                    Inputter.CustomMap.Hammer.ApplyBindingOverride(1, ApplyingOverride);
                                    break;
                                }
                        }
                        break;
                    }
                case 9:
                    {
                        //CALL HUD AND POTION
                        switch (Moder)
                        {
                            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                                {
                                    Inputter.CustomMap.CallHUDPotion.ApplyBindingOverride(0, ApplyingOverride);
                                    break;
                                }
                            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                                {
                                    Inputter.CustomMap.CallHUDPotion.ApplyBindingOverride(1, ApplyingOverride);
                                    break;
                                }
                        }
                        break;
                    }
                case 10:
                    {
                        //SLINGSHOT
                        switch (Moder)
                        {
                            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                                {
                                    Inputter.CustomMap.Slingshot.ApplyBindingOverride(0, ApplyingOverride);
                                    break;
                                }
                            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                                {
                                    Inputter.CustomMap.Slingshot.ApplyBindingOverride(1, ApplyingOverride);
                                    break;
                                }
                        }
                        break;
                    }
                case 11:
                    {
                        //ELIZABETH
                        switch (Moder)
                        {
                            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                                {
                                    Inputter.CustomMap.Elizabeth.ApplyBindingOverride(0, ApplyingOverride);
                                    break;
                                }
                            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                                {
                                    Inputter.CustomMap.Elizabeth.ApplyBindingOverride(1, ApplyingOverride);
                                    break;
                                }
                        }
                        break;
                    }
                case 12:
                    {
                        //SHIELD
                        switch (Moder)
                        {
                            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                                {
                                    Inputter.CustomMap.Shield.ApplyBindingOverride(0, ApplyingOverride);
                                    break;
                                }
                            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                                {
                                    Inputter.CustomMap.Shield.ApplyBindingOverride(1, ApplyingOverride);
                                    break;
                                }
                        }
                        break;
                    }
                case 13:
                    {
                        //LIGHT
                        switch (Moder)
                        {
                            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                                {
                                    Inputter.CustomMap.Light.ApplyBindingOverride(0, ApplyingOverride);
                                    break;
                                }
                            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                                {
                                    Inputter.CustomMap.Light.ApplyBindingOverride(1, ApplyingOverride);
                                    break;
                                }
                        }
                        break;
                    }
                case 14:
                    {
                        //RUSH 01
                        switch (Moder)
                        {
                            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                                {
                                    Inputter.CustomMap.Rush1.ApplyBindingOverride(0, ApplyingOverride);
                                    break;
                                }
                            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                                {
                                    Inputter.CustomMap.Rush1.ApplyBindingOverride(1, ApplyingOverride);
                                    break;
                                }
                        }
                        break;
                    }
                case 15:
                    {
                        //RUSH 02
                        switch (Moder)
                        {
                            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                                {
                                    Inputter.CustomMap.Rush2.ApplyBindingOverride(0, ApplyingOverride);
                                    break;
                                }
                            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                                {
                                    Inputter.CustomMap.Rush2.ApplyBindingOverride(1, ApplyingOverride);
                                    break;
                                }
                        }
                        break;
                    }
                case 16:
                    {
                        //BRIBE
                        switch (Moder)
                        {
                            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                                {
                                    Inputter.CustomMap.Bribe.ApplyBindingOverride(0, ApplyingOverride);
                                    break;
                                }
                            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                                {
                                    Inputter.CustomMap.Bribe.ApplyBindingOverride(1, ApplyingOverride);
                                    break;
                                }
                        }
                        break;
                    }
                case 17:
                    {
                        //INVENTORY
                        switch (Moder)
                        {
                            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                                {
                                    Inputter.CustomMap.Inventory.ApplyBindingOverride(0, ApplyingOverride);
                                    break;
                                }
                            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                                {
                                    Inputter.CustomMap.Inventory.ApplyBindingOverride(1, ApplyingOverride);
                                    break;
                                }
                        }
                        break;
                    }
                case 18:
                    {
                        //PAUSE
                        switch (Moder)
                        {
                            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                                {
                                    Inputter.CustomMap.Pause.ApplyBindingOverride(0, ApplyingOverride);
                                    break;
                                }
                            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                                {
                                    Inputter.CustomMap.Pause.ApplyBindingOverride(1, ApplyingOverride);
                                    break;
                                }
                        }
                        break;
                    }
                case 19:
                    {
                        //INTERACT02
                        switch (Moder)
                        {
                            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                                {
                                    Inputter.CustomMap.Interact2.ApplyBindingOverride(0, ApplyingOverride);
                                    break;
                                }
                            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                                {
                                    Inputter.CustomMap.Interact2.ApplyBindingOverride(1, ApplyingOverride);
                                    break;
                                }
                        }
                        break;
                    }
                case 20:
                    {
                        //JUMP02
                        switch (Moder)
                        {
                            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                                {
                                    Inputter.CustomMap.Jump2.ApplyBindingOverride(0, ApplyingOverride);
                                    break;
                                }
                            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                                {
                                    Inputter.CustomMap.Jump2.ApplyBindingOverride(1, ApplyingOverride);
                                    break;
                                }
                        }
                        break;
                    }
                case 21:
                    {
                        //BACK02
                        switch (Moder)
                        {
                            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                                {
                                    Inputter.CustomMap.Back2.ApplyBindingOverride(0, ApplyingOverride);
                                    break;
                                }
                            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                                {
                                    Inputter.CustomMap.Back2.ApplyBindingOverride(1, ApplyingOverride);
                                    break;
                                }
                        }
                        break;
                    }
                case 22:
                    {
                        //ACCEPT02
                        switch (Moder)
                        {
                            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                                {
                                    Inputter.CustomMap.Accept2.ApplyBindingOverride(0, ApplyingOverride);
                                    break;
                                }
                            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                                {
                                    Inputter.CustomMap.Accept2.ApplyBindingOverride(1, ApplyingOverride);
                                    break;
                                }
                        }
                        break;
                    }
                case 23:
                    {
                        //WALK KEY
                        switch (Moder)
                        {
                            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                                {
                                    Inputter.CustomMap.WalkHoldKey.ApplyBindingOverride(0, ApplyingOverride);
                                    break;
                                }
                            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                                {
                                    Inputter.CustomMap.WalkHoldKey.ApplyBindingOverride(1, ApplyingOverride);
                                    break;
                                }
                        }
                        break;
                    }
                case 24:
                    {
                        //COMBAT POTION KEY
                        switch (Moder)
                        {
                            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                                {
                                    Inputter.CustomMap.CombatPotion.ApplyBindingOverride(0, ApplyingOverride);
                                    break;
                                }
                            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                                {
                                    Inputter.CustomMap.CombatPotion.ApplyBindingOverride(1, ApplyingOverride);
                                    break;
                                }
                        }
                        break;
                    }
            }
        }
        #endregion
    }
    #endregion
    #endregion

    /// <summary>
    /// Four-stage button cycle. FramePressed marks the first update of a press, Pressed lasts while
    /// the button is held, and FrameReleased marks the update after release. Unpressed is the zero
    /// value, so every state field starts there.
    /// </summary>
    public enum ButtonStates
    {
        Unpressed,
        FramePressed,
        Pressed,
        FrameReleased
    }

    /// <summary>
    /// Direction reported by DirFinderM. Up is also its result when no entry names a direction.
    /// </summary>
    public enum DirectionalFinds
    {
        Up,
        Down,
        Left,
        Right
    }

    /// <summary>
    /// Values for InputDetectionMode. The state update in InputStatesUpdatingM always uses the
    /// custom map, whatever this is set to.
    /// </summary>
    public enum InputDetectionModes
    {
        Default,
        Custom
    }
}
