/*
 * Treats the right stick of the player's device as a button: a magnitude of at least 0.5 counts as
 * down and anything below as up. GetVector exposes the raw direction. Without a device every check
 * is false and GetVector returns zero.
 */
using UnityEngine;
using InControl;


public class RightStick : Key
{
  public bool released = true;
  override public bool CheckKey(int playerIndex)
  {

    bool controllerConnected = InputManager.Devices.Count > playerIndex;
    
    return controllerConnected && InputManager.Devices[playerIndex].RightStick.Vector.magnitude >= .5f;
  }
  
  override public bool CheckKeyPressed(int playerIndex)
  {

    bool controllerConnected = InputManager.Devices.Count > playerIndex;

    if (controllerConnected)
    {
      // Pressed has no latch test, so it is true on every frame the stick stays past the
      // threshold, like Held. For example, (0.3, 0.4) has magnitude 0.5 and counts.
      if (InputManager.Devices[playerIndex].RightStick.Vector.magnitude >= .5f)
      {
        released = false;
        return true;
      }
    }
    
    return false;
  }

  override public bool CheckKeyHeld(int playerIndex)
  {
    
    bool controllerConnected = InputManager.Devices.Count > playerIndex;

    if (controllerConnected)
    {
      if (InputManager.Devices[playerIndex].RightStick.Vector.magnitude >= .5f)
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

    if (controllerConnected)
    {
      if (InputManager.Devices[playerIndex].RightStick.Vector.magnitude < .5f)
      {
        released = true;
        return true;
      }
    }
    
    return false;
  }

  public Vector2 GetVector(int playerIndex)
  {
    bool controllerConnected = InputManager.Devices.Count > playerIndex;

    if (controllerConnected)
    {
      return InputManager.Devices[playerIndex].RightStick.Vector;
    }

    return Vector2.zero;
  }
}
