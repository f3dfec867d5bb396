/*
 * Treats the Period key or the RightTrigger of the player's device as one button, reporting press,
 * hold and release for the current frame.
 */
using UnityEngine;
using InControl;

public class RightTriggerKey : Key
{

    override public bool CheckKeyPressed(int playerIndex)
    {

        bool controllerConnected = InputManager.Devices.Count > playerIndex;

        // Period is read regardless of playerIndex, so one keypress counts for every player
        // polled, even one with no device.
        return Input.GetKeyDown(KeyCode.Period) ||
            (controllerConnected && InputManager.Devices[playerIndex].RightTrigger.WasPressed);
    }

    override public bool CheckKeyHeld(int playerIndex)
    {

        bool controllerConnected = InputManager.Devices.Count > playerIndex;

        return Input.GetKey(KeyCode.Period) ||
            (controllerConnected && InputManager.Devices[playerIndex].RightTrigger.IsPressed);
    }

    override public bool CheckKeyReleased(int playerIndex)
    {

        bool controllerConnected = InputManager.Devices.Count > playerIndex;

        return Input.GetKeyUp(KeyCode.Period) ||
            (controllerConnected && InputManager.Devices[playerIndex].RightTrigger.WasReleased);
    }
}
