/*
 * Turns a rightward push of the device's Direction (x above 0.5) or the player's key (Right Arrow
 * for player 0, L for player 1) into button events. The released latch, shared by the press, hold
 * and release checks, makes CheckKeyPressed fire once per push. CheckKeyReleased must therefore be
 * polled to rearm it. CheckKey uses its own edge detection plus a short repeat window instead.
 */
using UnityEngine;
using InControl;

public class RightKey : Key
{
    /// <summary>
    /// Holds the previous call's Direction x, so a crossing from 0.5 or below to above it can be
    /// detected.
    /// </summary>
    float lastDirMagnitude = 0f;
    float justPressedWindow = 0f;
    bool released = true;

    override public bool CheckKey(int playerIndex)
    {

        bool controllerConnected = InputManager.Devices.Count > playerIndex;
        bool controllerCheck = false;

        if(controllerConnected)
        {
            if (lastDirMagnitude <= 0.5f)
            {
                if (InputManager.Devices[playerIndex].Direction.Vector.x > 0.5f)
                {
                    controllerCheck = true;
                    // At 60 fps the window is set to 0.1 and cut by about 0.017 in the same call,
                    // so CheckKey stays true for roughly six frames.
                    justPressedWindow = 0.1f;
                }
            }

            lastDirMagnitude = InputManager.Devices[playerIndex].Direction.Vector.x;

            if (justPressedWindow > 0f)
                justPressedWindow -= Time.deltaTime;
        }
        
        return (playerIndex == 0 && Input.GetKeyDown(KeyCode.RightArrow)) || (playerIndex == 1 && Input.GetKeyDown(KeyCode.L)) || controllerCheck || justPressedWindow > 0f;
    }

    override public bool CheckKeyPressed(int playerIndex)
    {

        bool controllerConnected = InputManager.Devices.Count > playerIndex;
        
        // While latched, no new press is reported; a held stick yields one press until its x falls
        // to 0.5 or below.
        if (released)
        {
            if ((playerIndex == 0 && Input.GetKeyDown(KeyCode.RightArrow)) || (playerIndex == 1 && Input.GetKeyDown(KeyCode.L)))
            {
                released = false;
                return true;
            }

            if (controllerConnected)
            {
                if (InputManager.Devices[playerIndex].Direction.Vector.x > 0.5f)
                {
                    released = false;
                    return true;
                }
            }
        }
        
        return false;
    }

    override public bool CheckKeyHeld(int playerIndex)
    {

        bool controllerConnected = InputManager.Devices.Count > playerIndex;

        if ((playerIndex == 0 && Input.GetKey(KeyCode.RightArrow)) || (playerIndex == 1 && Input.GetKey(KeyCode.L)))
        {
            // Holding also sets the latch, so a hold check blocks the next press until a release
            // check resets it.
            released = false;
            return true;
        }

        if (controllerConnected)
        {
            if (InputManager.Devices[playerIndex].Direction.Vector.x > 0.5f)
            {
                released = false;
                return true;
            }
        }
        
        return false;
    }

    override public bool CheckKeyReleased(int playerIndex)
    {

        bool controllerConnected = InputManager.Devices.Count > playerIndex;

        if (!released)
        {
            // With a device present, only the stick x decides release and the keyboard key is not
            // read.
            if (controllerConnected)
            {
                released = InputManager.Devices[playerIndex].Direction.Vector.x <= 0.5f;
                return released;
            }
            else
            {
                released = (playerIndex == 0 && !Input.GetKey(KeyCode.RightArrow)) || (playerIndex == 1 && !Input.GetKey(KeyCode.L));
                return released;
            }
        }

        return false;
    }
}
