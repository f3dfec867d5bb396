/*
 * Merges one keyboard key and one gamepad button into a single button per player: S for player 0,
 * G for player 1, plus Action1 on the device at the player's index. The three overrides report
 * went-down-this-frame, is-down and came-up-this-frame.
 */
using UnityEngine;
using InControl;

public class AKey : Key
{
    override public bool CheckKeyPressed(int playerIndex)
    {

        // The count check keeps the device index in range: with one device and playerIndex 1,
        // Count 1 > 1 fails and only G is read.
        bool controllerConnected = InputManager.Devices.Count > playerIndex;
        
        return (playerIndex == 0 && Input.GetKeyDown(KeyCode.S)) || (playerIndex == 1 && Input.GetKeyDown(KeyCode.G)) ||
            (controllerConnected && InputManager.Devices[playerIndex].Action1.WasPressed);
    }

    override public bool CheckKeyHeld(int playerIndex)
    {

        bool controllerConnected = InputManager.Devices.Count > playerIndex;

        return (playerIndex == 0 && Input.GetKey(KeyCode.S)) || (playerIndex == 1 && Input.GetKey(KeyCode.G)) ||
            (controllerConnected && InputManager.Devices[playerIndex].Action1.IsPressed);
    }

    override public bool CheckKeyReleased(int playerIndex)
    {

        bool controllerConnected = InputManager.Devices.Count > playerIndex;

        return (playerIndex == 0 && Input.GetKeyUp(KeyCode.S)) || (playerIndex == 1 && Input.GetKeyUp(KeyCode.G)) ||
            (controllerConnected && InputManager.Devices[playerIndex].Action1.WasReleased);
    }
}
