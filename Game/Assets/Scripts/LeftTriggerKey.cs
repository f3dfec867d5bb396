/*
 * Treats the Comma key or the LeftTrigger of the player's device as one button, reporting press,
 * hold and release for the current frame.
 */
using UnityEngine;
using InControl;

public class LeftTriggerKey : Key
{

    override public bool CheckKeyPressed(int playerIndex)
    {

        bool controllerConnected = InputManager.Devices.Count > playerIndex;

        // Comma is read regardless of playerIndex, so one keypress counts for every player polled,
        // even one with no device.
        return Input.GetKeyDown(KeyCode.Comma) || 
            (controllerConnected && InputManager.Devices[playerIndex].LeftTrigger.WasPressed);
    }

    override public bool CheckKeyHeld(int playerIndex)
    {

        bool controllerConnected = InputManager.Devices.Count > playerIndex;

        return Input.GetKey(KeyCode.Comma) ||
            (controllerConnected && InputManager.Devices[playerIndex].LeftTrigger.IsPressed);
    }

    override public bool CheckKeyReleased(int playerIndex)
    {

        bool controllerConnected = InputManager.Devices.Count > playerIndex;

        return Input.GetKeyUp(KeyCode.Comma) ||
            (controllerConnected && InputManager.Devices[playerIndex].LeftTrigger.WasReleased);
    }
}
