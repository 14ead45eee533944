/*
 * Bridges Rewired input to the game's InputsController each time Rewired updates its input
 * sources. Enabling attaches OnInputUpdate to ReInput.InputSourceUpdateEvent once, guarded by
 * isOn, and disabling or destroying detaches it. On each update it first copies raw Unity key
 * presses into a Rewired custom controller when that path applies. It then routes Rewired button
 * presses to the tab menu and gameplay, swaps between the Default and DefaultReverse map sets from
 * two tilt axes, and turns the movement axes into a single direction move. SetInputTypeSource
 * records the last active device kind, so InputsController and SharedData.useRemote follow the
 * controller in use.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Ixmefen.Inputs;
using Ixmefen.Utils;
using Rewired;
using Google2u;

public class KeyController : MonoBehaviour
{
    /// <summary>
    /// Fetched from the same GameObject in SubscribeEvent, so an InputsController must sit beside
    /// this component before the first input update arrives.
    /// </summary>
    private InputsController inputs;
    private float lastPressedButton;
    /// <summary>
    /// Threshold for the squared length of the move vector, not its length: a stick at (0.6, 0.5)
    /// gives 0.36 + 0.25 = 0.61, which moves at the default 0.5 but would not at 0.7.
    /// </summary>
    private float magnitude = 0.5f;
    /// <summary>
    /// Set on subscribe and cleared on unsubscribe, so a second OnEnable without a disable in
    /// between cannot attach the handler twice.
    /// </summary>
    private bool isOn;

    /// <summary>
    /// Looked up by the "RemoteController" tag on player 0 and fed button values from raw Unity
    /// keys in OnInputUpdate.
    /// </summary>
    private Rewired.CustomController customController;
    [SerializeField]
    public bool useCustomController;
    [SerializeField]
    public Rewired.Integration.UnityUI.RewiredStandaloneInputModule rewired;

    void OnEnable()
    {
        // Both platform checks run before SubscribeEvent, so on Android TV the custom controller
        // is looked up during subscription and on tvOS the lower 0.2 move threshold is already in
        // place.
        if (Ixmefen.Utils.Tools.IsAndroidTV)
          useCustomController = true;
        if (Ixmefen.Utils.Tools.IsTvOS)
          magnitude = 0.2f;
        SubscribeEvent();
    }

    void OnDisable()
    {
      UnsubscribeEvent();
    }

    void OnDestroy()
    {
      UnsubscribeEvent();
    }

    void SubscribeEvent()
    {
      if (isOn)
        return;
      isOn = true;
      inputs = GetComponent<InputsController>();
      ReInput.InputSourceUpdateEvent += OnInputUpdate;
      //remote controllers
      if (useCustomController)
      {
        customController = (Rewired.CustomController)ReInput.players.GetPlayer (0).controllers.GetControllerWithTag(ControllerType.Custom, "RemoteController");
      }
    }

    /// <summary>
    /// Called from both OnDisable and OnDestroy; removing a handler that is no longer attached
    /// leaves a C# event unchanged, and clearing isOn lets the next OnEnable subscribe again.
    /// </summary>
    void UnsubscribeEvent()
    {
      ReInput.InputSourceUpdateEvent -= OnInputUpdate;
      isOn = false;
    }

    private string lastControllerName;
    /// <summary>
    /// Maps Rewired's last active controller to an InputType. For example a joystick named "Game
    /// Remote" lowercases to "game remote", contains "remote", sets useRemote and is reported as
    /// Remote rather than Joystick. useRemote is only recomputed when the name changes, and
    /// controller types outside the four cases leave the input type as it is.
    /// </summary>
    private void SetInputTypeSource()
    {
        //retorna o ultimo controlador usado
        var c = ReInput.controllers.GetLastActiveController();
        // With no active controller yet, the current input type is kept.
        if (c == null)
          return;
        var name = c.name.ToLower();
        if (lastControllerName != name)
        {
            SharedData.useRemote = (name.Contains("remote") || name.Contains("tv"));
            lastControllerName = name;
        }
        switch (c.type)
        {
          case ControllerType.Keyboard:
            inputs.ChangeInputType(InputType.Keyboard);
            break;
          case ControllerType.Joystick:
            if (SharedData.useRemote)
                inputs.ChangeInputType(InputType.Remote);
            else
              inputs.ChangeInputType(InputType.Joystick);
            break;
          case ControllerType.Custom:
            inputs.ChangeInputType(InputType.Remote);
            break;
          case ControllerType.Mouse:
              inputs.ChangeInputType(InputType.Mouse);
            break;
        }
    }

    /// <summary>
    /// Last value pushed to each custom button, so a release is sent once on the change from true
    /// to false instead of every update.
    /// </summary>
    private bool customButtonSubmit, customButtonCancel, customButtonMenu;
    private bool byPassMove;
    /// <summary>
    /// Tracks which map set is enabled, so the maps are only switched when the tilt condition
    /// changes.
    /// </summary>
    public bool reverseEnabled;
    [SerializeField]
    public Text RotationText;

    private void OnInputUpdate()
    {
      // Reset every update; set only when a Menu or AutoExit press has already moved down on an
      // info level, so the axis handling below does not override that move.
      byPassMove = false;
      //handle on exeption controller sure
      if ( useCustomController || (Tools.IsAndroidTV && (inputs.rewiredInput.controllers.GetLastActiveController() == null || inputs.rewiredInput.controllers.GetLastActiveController().name == string.Empty || inputs.rewiredInput.controllers.GetLastActiveController().name == "Keyboard" )))
        {
            // Reached when a custom controller is configured, or on Android TV when Rewired's last
            // controller is missing, unnamed or the keyboard. Backspace or joystick button 0
            // drives custom button 0, Escape or button 1 drives button 1, and Menu or button 3
            // drives button 2.
            var submitButton = (Input.GetKeyDown(KeyCode.Backspace) || (Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.Joystick1Button0)));
            var pauseButton = (Input.GetKeyDown(KeyCode.Menu) || (Input.GetKeyDown(KeyCode.JoystickButton3) || Input.GetKeyDown(KeyCode.Joystick1Button3)));
            var cancelButton = (Input.GetKeyDown(KeyCode.Escape) || (Input.GetKeyDown(KeyCode.JoystickButton1) || Input.GetKeyDown(KeyCode.Joystick1Button1)));            

            // GetKeyDown is true only on the frame of the press, so the press is pushed on that
            // update and the next update, seeing false against the stored true, pushes the
            // release.
            if (pauseButton)
            {
                customController.SetButtonValue(2, pauseButton);
                customButtonMenu = pauseButton;
            }
            else
            {
                if (pauseButton != customButtonMenu)
                {
                    customController.SetButtonValue(2, pauseButton);
                    customButtonMenu = pauseButton;
                }
            }            

            if (submitButton)
            {
                customController.SetButtonValue(0, submitButton);
                customButtonSubmit = submitButton;
            }
            else
            {
                if (submitButton != customButtonSubmit)
                {
                    customController.SetButtonValue(0, submitButton);
                    customButtonSubmit = submitButton;
                }
            }
            
            if (cancelButton)
            {
                customController.SetButtonValue(1, cancelButton);
                customButtonCancel = cancelButton;
            }
            else
            {
                if (cancelButton != customButtonCancel)
                {
                    customController.SetButtonValue(1, cancelButton);
                    customButtonCancel = cancelButton;
                }
            }

            
            // Once submit or menu has been seen, mobile activation is switched on in the UI input
            // module so Rewired's UI input takes effect.
            if (customButtonSubmit || customButtonMenu)
            {
                if (!inputs.inputModule.allowActivationOnMobileDevice)
                {
                    inputs.inputModule.allowActivationOnMobileDevice = true;
                }
            }

        }
        if (inputs.rewiredInput.GetAnyButtonDown())
        {
            // A Click press only refreshes the input source; every other button goes through the
            // menu and gameplay branch.
            if ( inputs.rewiredInput.GetButtonDown("Click") )
            {
                SetInputTypeSource();
            }
            else
            {
                if (inputs.rewiredInput.GetButtonDown("Submit"))
                {
                    SharedData.tabMenu.Submit();
                }
                if (inputs.rewiredInput.GetButtonDown("Cancel"))
                {
                    SharedData.tabMenu.ToggleMenu();
                }
                if (inputs.rewiredInput.GetButtonDown("CloseMenu"))
                {
                    SharedData.tabMenu.RemoveAllPages();
                }

                // Submit, Cancel and CloseMenu above still reach the tab menu, but when
                // LockControls(true) reports a lock the gameplay buttons and the whole axis
                // handling are skipped for this update.
                if (inputs.LockControls(true))
                    return;

                if (inputs.rewiredInput.GetButtonDown("Menu"))
                {
                    if (SharedData.isOnInfoLevel)
                    {
                        inputs.Move(Directions.DOWN);
                        byPassMove = true;
                    }
                    else
                      SharedData.tabMenu.ShowMenu(0);
                }
                // Rewind is ignored while the last input type is Touch; the matching release below
                // uses the same check, so UndoMove and StopUndoMove stay paired.
                if ( inputs.rewiredInput.GetButtonDown("Rewind")
                     && SharedData.inputs.lastInputType != InputType.Touch  )
                {
                    inputs.gameplay.UndoMove();
                }

                if ( inputs.rewiredInput.GetButtonDown("AutoExit")  )
                {
                    if (SharedData.isOnInfoLevel)
                    {
                        inputs.Move(Directions.DOWN);
                        byPassMove = true;
                    }
                    else
                    {
                        inputs.gameplay.AutoExit();
                    }
                }

                inputs.NewInputEvent();
            }
        }
        // Any release stops undo for Rewind, refreshes the input source and reports a KeyUp event
        // at the player's position.
        if ( inputs.rewiredInput.GetAnyButtonUp() )
        {

            if (inputs.rewiredInput.GetButtonUp("Rewind") && SharedData.inputs.lastInputType != InputType.Touch  )
            {
                inputs.gameplay.StopUndoMove();
            }
            inputs.NewInputEvent();
            SetInputTypeSource();
            SharedData.gameplay.EventInput(InputEvent.KeyUp, SharedData.player.position);
        }

        if (byPassMove)
            return;

        var moveDir = new Vector2(inputs.rewiredInput.GetAxis("Horizontal"), inputs.rewiredInput.GetAxis("Vertical"));
        // Reverse maps turn on when pitch lies in [0.40, 0.9] and the absolute rotation exceeds
        // 0.4. For example pitch 0.5 with rotation -0.6 gives 0.6 and enables DefaultReverse;
        // pitch 0.95 switches back to Default.
        float pitch = inputs.rewiredInput.GetAxis("PitchController");//sensor de angulo pitch
        float rotation = Mathf.Abs( inputs.rewiredInput.GetAxis("RotateController") );
        if (pitch >= 0.40f && pitch <= 0.9f && rotation > 0.4f)
        {
            if (!reverseEnabled )
            {
                inputs.rewiredInput.controllers.maps.SetMapsEnabled(false, "Default");
                inputs.rewiredInput.controllers.maps.SetMapsEnabled(true, "DefaultReverse");
                reverseEnabled = true;
            }
        }
        else
        {
            if (reverseEnabled)
            {
                inputs.rewiredInput.controllers.maps.SetMapsEnabled(true, "Default");
                inputs.rewiredInput.controllers.maps.SetMapsEnabled(false, "DefaultReverse");
                reverseEnabled = false;
            }
        }



        // Map switching above still runs while SharedData.isEnabled is false; only movement stops.
        if (!SharedData.isEnabled)
            return;

        // Any change in either raw axis since the previous update stops the current move before a
        // new direction can be sent.
        if ( inputs.rewiredInput.GetAxisRawPrev("Horizontal") !=  moveDir.x || inputs.rewiredInput.GetAxisRawPrev("Vertical") != moveDir.y )
        {
            inputs.StopMove();
        }

        if (moveDir.sqrMagnitude > magnitude)
        {


            if (inputs.LockControls(true))

                return;


            inputs.axisNeutral = false;
            inputs.StopMove();
            if (inputs.inputModule.allowActivationOnMobileDevice == false)
                inputs.inputModule.allowActivationOnMobileDevice = true;
            inputs.Move((Directions)inputs.GetDirection(moveDir.x, moveDir.y));
            // While the stick stays past the threshold, NewInputEvent fires only on frames whose
            // count is a multiple of 10, such as 10, 20 and 30.
            if (Time.frameCount % 10 == 0)
            {
                inputs.NewInputEvent();
            }
            SetInputTypeSource();
        }
        else
        {
            // Below the threshold the axis counts as neutral, which InputsController reads through
            // axisNeutral.
            inputs.axisNeutral = true;
        }
    }
}
