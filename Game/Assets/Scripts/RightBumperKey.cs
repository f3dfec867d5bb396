/*
 * Treats Right Shift or the RightBumper of the player's own device as one button, reporting press,
 * hold and release for the current frame.
 */
using UnityEngine;
using InControl;


public class RightBumperKey : Key
{
    override public bool CheckKeyPressed(int playerIndex)
    {

        bool controllerConnected = InputManager.Devices.Count > playerIndex;
        
        // Right Shift is not tied to playerIndex, so one keypress registers for every player index
        // polled that frame.
        return Input.GetKeyDown(KeyCode.RightShift)  ||
            (controllerConnected && InputManager.Devices[playerIndex].RightBumper.WasPressed);
    }

    override public bool CheckKeyHeld(int playerIndex)
    {

        bool controllerConnected = InputManager.Devices.Count > playerIndex;

        return Input.GetKey(KeyCode.RightShift) ||
            (controllerConnected && InputManager.Devices[playerIndex].RightBumper.IsPressed);
    }

    override public bool CheckKeyReleased(int playerIndex)
    {

        bool controllerConnected = InputManager.Devices.Count > playerIndex;

        return Input.GetKeyUp(KeyCode.RightShift) ||
            (controllerConnected && InputManager.Devices[playerIndex].RightBumper.WasReleased);
    }
}
