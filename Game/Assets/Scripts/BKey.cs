/*
 * Applies the same keyboard-plus-gamepad button pattern to D for player 0, H for player 1 and
 * Action2 on the player's device, with each override ORing the keyboard test with the device test.
 */
using UnityEngine;
using InControl;

public class BKey : Key
{

    override public bool CheckKeyPressed(int playerIndex)
    {

        bool controllerConnected = InputManager.Devices.Count > playerIndex;

        // Indexes other than 0 and 1 have no keyboard key, so for them only a connected device can
        // return true.
        return (playerIndex == 0 && Input.GetKeyDown(KeyCode.D)) || (playerIndex == 1 && Input.GetKeyDown(KeyCode.H)) ||
            (controllerConnected && InputManager.Devices[playerIndex].Action2.WasPressed);
    }

    override public bool CheckKeyHeld(int playerIndex)
    {

        bool controllerConnected = InputManager.Devices.Count > playerIndex;

        return (playerIndex == 0 && Input.GetKey(KeyCode.D)) || (playerIndex == 1 && Input.GetKey(KeyCode.H)) ||
            (controllerConnected && InputManager.Devices[playerIndex].Action2.IsPressed);
    }

    override public bool CheckKeyReleased(int playerIndex)
    {

        bool controllerConnected = InputManager.Devices.Count > playerIndex;

        return (playerIndex == 0 && Input.GetKeyUp(KeyCode.D)) || (playerIndex == 1 && Input.GetKeyUp(KeyCode.H)) ||
            (controllerConnected && InputManager.Devices[playerIndex].Action2.WasReleased);
    }
}
