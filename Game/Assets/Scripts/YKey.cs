/*
 * Maps W for player 0, T for player 1 and Action4 on the player's device to one button, reporting
 * press, hold and release for the current frame.
 */
using UnityEngine;
using InControl;

public class YKey : Key
{

    override public bool CheckKeyPressed(int playerIndex)
    {

        bool controllerConnected = InputManager.Devices.Count > playerIndex;

        // Indexes other than 0 and 1 have no keyboard key, and the count check stops the device
        // list from being indexed past its end.
        return (playerIndex == 0 && Input.GetKeyDown(KeyCode.W)) || (playerIndex == 1 && Input.GetKeyDown(KeyCode.T)) ||
            (controllerConnected && InputManager.Devices[playerIndex].Action4.WasPressed);
    }

    override public bool CheckKeyHeld(int playerIndex)
    {

        bool controllerConnected = InputManager.Devices.Count > playerIndex;

        return (playerIndex == 0 && Input.GetKey(KeyCode.W)) || (playerIndex == 1 && Input.GetKey(KeyCode.T)) ||
            (controllerConnected && InputManager.Devices[playerIndex].Action4.IsPressed);
    }

    override public bool CheckKeyReleased(int playerIndex)
    {

        bool controllerConnected = InputManager.Devices.Count > playerIndex;

        return (playerIndex == 0 && Input.GetKeyUp(KeyCode.W)) || (playerIndex == 1 && Input.GetKeyUp(KeyCode.T)) ||
            (controllerConnected && InputManager.Devices[playerIndex].Action4.WasReleased);
    }
}
