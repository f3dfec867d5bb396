/*
 * Treats Left Shift or the LeftBumper of the player's own device as one button, reporting press,
 * hold and release for the current frame.
 */
using UnityEngine;
using InControl;


public class LeftBumperKey : Key
{
    override public bool CheckKeyPressed(int playerIndex)
    {

        bool controllerConnected = InputManager.Devices.Count > playerIndex;

        // Left Shift is not tied to playerIndex, so one keypress registers for every player index
        // polled that frame.
        return Input.GetKeyDown(KeyCode.LeftShift) ||
            (controllerConnected && InputManager.Devices[playerIndex].LeftBumper.WasPressed);
    }

    override public bool CheckKeyHeld(int playerIndex)
    {

        bool controllerConnected = InputManager.Devices.Count > playerIndex;

        return Input.GetKey(KeyCode.LeftShift) ||
            (controllerConnected && InputManager.Devices[playerIndex].LeftBumper.IsPressed);
    }

    override public bool CheckKeyReleased(int playerIndex)
    {

        bool controllerConnected = InputManager.Devices.Count > playerIndex;

        return Input.GetKeyUp(KeyCode.LeftShift) ||
            (controllerConnected && InputManager.Devices[playerIndex].LeftBumper.WasReleased);
    }
}
