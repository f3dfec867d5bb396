/*
 * Input checks for single buttons and for button combinations, polled per player index from the
 * caller's frame loop. The single-direction keys read the keyboard, with different keys for
 * players 0 and 1. When an InControl device exists at that index, they also read its direction
 * stick against a 0.5 threshold. TimedKey wraps other keys and matches them as an ordered
 * sequence. MultiKey matches its keys all at once, or in any order through generated TimedKeys.
 * Several keys keep state between calls, so their results depend on being called once per frame.
 */
using UnityEngine;
using System.Collections.Generic;
using InControl;

public abstract class Key
{ //basic key class :D 	
	/// <summary>
	/// By default CheckKey defers to CheckKeyPressed, and without overrides all three checks return
	/// false.
	/// </summary>
	public virtual bool CheckKey(int playerIndex){
		return this.CheckKeyPressed(playerIndex);
	}
	public virtual bool CheckKeyPressed(int playerIndex){
		return false;
	}
	public virtual bool CheckKeyHeld(int playerIndex){
		return false;
	}
	public virtual bool CheckKeyReleased(int playerIndex){
		return false;
	}
}

public class MultiKey : Key{ //this is available on the tin.
	Key[] keys;
	TimedKey[] variations;
	/// <summary>
	/// Keys.used and Keys.comb are static and shared, so they are reset here before Keys.GetComb
	/// fills comb with every ordering of keys. Two keys give two orderings and three keys give six.
	/// </summary>
	public MultiKey(Key[] k){
		keys = k;
		
		//set up our predefined variations....
		Keys.used = new bool[keys.Length];
		Keys.comb = new List<List<Key>> ();
		var c = new List<Key> ();
		Keys.GetComb (keys, 0, c);
		
		List<TimedKey> keycombs = new List<TimedKey>();
		
		for (int i = 0; i < Keys.comb.Count; i++) {
			var combination = Keys.comb[i];
			// Each ordering becomes a sequence with a 0.1 s limit between presses.
			keycombs.Add (new TimedKey (combination.ToArray(), 0.1f));
		}
		variations = keycombs.ToArray();
	}
	
	public override bool CheckKey(int playerIndex){
		bool allClear = true;
		foreach(Key key in keys){
			if(!key.CheckKey(playerIndex))
				allClear = false;
		}
		
		//check if we hit any of our variations!
		foreach(TimedKey key in variations){
		    // Because of short-circuiting, once allClear is true the remaining variations are not
		    // called, so their sequence state does not advance in that call.
		    allClear = allClear || key.CheckKey(playerIndex);
		}
		return allClear;
	}
	
	/// <summary>
	/// Counts as held only when every key is held; order does not matter here.
	/// </summary>
	public override bool CheckKeyHeld(int playerIndex){
		bool allClear = true;
		foreach(Key key in keys){
			if(!key.CheckKeyHeld(playerIndex))
				allClear = false;
		}
		return allClear;
	}
}

public class TimedKey : Key{ //input within a timeframe, for fast inputs ;D
	Key[] keys;
	/// <summary>
	/// Position in keys of the next press expected.
	/// </summary>
	int currentIndex;
	/// <summary>
	/// Time of the last matched press; it stays 0 until a press matches.
	/// </summary>
	float timeLastButtonPressed;
	public float allowedTimeBetweenButtons = 0.1f;
	
	public TimedKey(Key[] k){
		keys = k;
	}
	
	public TimedKey(Key[] k, float t){
		keys = k;
		allowedTimeBetweenButtons = t;
	}
	
	/// <summary>
	/// Trace for three X presses: each matching press stores the time and advances currentIndex.
	/// After the third press the index reaches 3, but that call returns false. The next call, if it
	/// comes within the window, finds the index at the end, resets it and returns true. If more
	/// than allowedTimeBetweenButtons passes after the last match, the index drops back to 0 first.
	/// </summary>
	public override bool CheckKey(int playerIndex){
		if(Time.time > timeLastButtonPressed + allowedTimeBetweenButtons){
			currentIndex = 0; //time is out!
		}
		
		if(currentIndex < keys.Length){
			if(keys[currentIndex].CheckKey(playerIndex)){
				timeLastButtonPressed = Time.time;
				currentIndex++;
			}
		}
		else if(currentIndex >= keys.Length){
			currentIndex = 0;
			return true;
		}
		return false;
	}
	
	public override bool CheckKeyHeld(int playerIndex){
		// Returns true only if every key reports held; an empty array gives true.
		foreach(Key key in keys){
			if(!key.CheckKeyHeld(playerIndex))
				return false;
		}
		return true;
	}
}

public class StartKey : Key{ //special case. We aren't going to combine this with Keys and InControl.
	public override bool CheckKeyPressed(int playerIndex){
	// The Count check keeps the device index in range before the device is read.
	bool inControlStart = (InControl.InputManager.Devices.Count > playerIndex) && InControl.InputManager.Devices[playerIndex].MenuWasPressed;
        return (playerIndex == 0 && Input.GetKeyDown(KeyCode.Return)) || (playerIndex == 1 && Input.GetKeyDown(KeyCode.Backslash)) || inControlStart;
    }
}

public class DownKey : Key{
	float lastDirMagnitude;
	float justPressedWindow;
	bool released = true;
	/// <summary>
	/// The stick counts as a new press only when y crosses below -0.5 from at or above -0.5 on the
	/// previous call. That crossing opens a 0.1 s window, reduced by deltaTime on each call, so at
	/// 60 fps CheckKey stays true for roughly six calls after it.
	/// </summary>
	public override bool CheckKey(int playerIndex){
		bool controller = false;
		bool inControl = (InControl.InputManager.Devices.Count > playerIndex);
		if(inControl) {
			if (lastDirMagnitude >= -0.5f) {
				if (InControl.InputManager.Devices [playerIndex].Direction.Vector.y < -0.5f) {
					controller = true;
					justPressedWindow = .1f;
				}
			}

			lastDirMagnitude = InControl.InputManager.Devices [playerIndex].Direction.Vector.y;

			if (justPressedWindow > 0) {
				justPressedWindow -= Time.deltaTime;
			}
		}
		
		return (playerIndex == 0 && Input.GetKeyDown(KeyCode.DownArrow)) || (playerIndex == 1 && Input.GetKeyDown(KeyCode.K)) || controller || justPressedWindow > 0;
	}
	
	public override bool CheckKeyPressed(int playerIndex){
		bool inControl = (InControl.InputManager.Devices.Count > playerIndex);
		
		// Returns true once, then false until CheckKeyReleased sets released again; CheckKeyHeld
		// also clears the flag.
		if(released){
			if((playerIndex == 0 && Input.GetKeyDown(KeyCode.DownArrow)) || (playerIndex == 1 && Input.GetKeyDown(KeyCode.K)) || (inControl && InControl.InputManager.Devices[playerIndex].Direction.Vector.y < -.5f)){
				released = false;
				return true;
			}
		}
		return false;
	}

	public override bool CheckKeyHeld(int playerIndex){
		bool inControl = (InControl.InputManager.Devices.Count > playerIndex);
		if((playerIndex == 0 && Input.GetKey(KeyCode.DownArrow)) || (playerIndex == 1 && Input.GetKey(KeyCode.K)) || (inControl && InControl.InputManager.Devices[playerIndex].Direction.Vector.y < -.5f)){
			released = false;
			return true;
		}
		return false;
	}
	
	public override bool CheckKeyReleased(int playerIndex){
		bool inControl = (InControl.InputManager.Devices.Count > playerIndex);
		if(!released){
			// When a device exists at this index, only its stick decides release and the keyboard
			// is not read.
			if(inControl){
				released = InControl.InputManager.Devices[playerIndex].Direction.Vector.y >= -.5f;
				return released;
			}
			released = (playerIndex == 0 && !Input.GetKey(KeyCode.DownArrow)) || (playerIndex == 1 && !Input.GetKey(KeyCode.K));
			return released;
		}
		return false;
	}
}

public class UpKey : Key{
	float lastDirMagnitude;
	float justPressedWindow;
	bool released = true;
	/// <summary>
	/// Uses the same edge detection as DownKey, mirrored: the stick must rise above 0.5 from at or
	/// below 0.5.
	/// </summary>
	public override bool CheckKey(int playerIndex){
		bool inControl = (InControl.InputManager.Devices.Count > playerIndex);
		bool controller = false;
		if(inControl) {
			if (lastDirMagnitude <= 0.5f) {
				if (InControl.InputManager.Devices [playerIndex].Direction.Vector.y > 0.5f) {
					controller = true;
					justPressedWindow = .1f;
				}
			}

			lastDirMagnitude = InControl.InputManager.Devices [playerIndex].Direction.Vector.y;

			if (justPressedWindow > 0) {
				justPressedWindow -= Time.deltaTime;
			}
		}
		
		return (playerIndex == 0 && Input.GetKeyDown(KeyCode.UpArrow)) || (playerIndex == 1 && Input.GetKeyDown(KeyCode.I)) || controller || justPressedWindow > 0;
	}
	
	public override bool CheckKeyPressed(int playerIndex){
		bool inControl = (InControl.InputManager.Devices.Count > playerIndex);
		
		if(released){
			if((playerIndex == 0 && Input.GetKeyDown(KeyCode.UpArrow)) || (playerIndex == 1 && Input.GetKeyDown(KeyCode.I)) || (inControl && InControl.InputManager.Devices[playerIndex].Direction.Vector.y > .5f)){
				released = false;
				return true;
			}
		}
		return false;
	}

	public override bool CheckKeyHeld(int playerIndex){
		bool inControl = (InControl.InputManager.Devices.Count > playerIndex);
		if((playerIndex == 0 && Input.GetKey(KeyCode.UpArrow)) || (playerIndex == 1 && Input.GetKey(KeyCode.I)) || (inControl && InControl.InputManager.Devices[playerIndex].Direction.Vector.y > .5f)){
			released = false;
			return true;
		}
		return false;
	}
	
	public override bool CheckKeyReleased(int playerIndex){
		bool inControl = (InControl.InputManager.Devices.Count > playerIndex);
		if(!released){
			if(inControl){
				released = InControl.InputManager.Devices[playerIndex].Direction.Vector.y <= .5f;
				return released;
			}
			released = (playerIndex == 0 && !Input.GetKey(KeyCode.UpArrow)) || (playerIndex == 1 && !Input.GetKey(KeyCode.I));
			return released;
		}
		return false;
	}
}

/// <summary>
/// Works like DownKey on the x axis: left arrow for player 0, J for player 1, and stick x below
/// -0.5.
/// </summary>
public class LeftKey : Key{
	float lastDirMagnitude;
	float justPressedWindow;
	bool released = true;
	public override bool CheckKey(int playerIndex){
		bool inControl = (InControl.InputManager.Devices.Count > playerIndex);
		bool controller = false;
		if(inControl) {
			if (lastDirMagnitude >= -0.5f) {
				if (InControl.InputManager.Devices [playerIndex].Direction.Vector.x < -0.5f) {
					controller = true;
					justPressedWindow = .1f;
				}
			}

			lastDirMagnitude = InControl.InputManager.Devices [playerIndex].Direction.Vector.x;

			if (justPressedWindow > 0) {
				justPressedWindow -= Time.deltaTime;
			}
		}

		return (playerIndex == 0 && Input.GetKeyDown(KeyCode.LeftArrow)) || (playerIndex == 1 && Input.GetKeyDown(KeyCode.J)) || controller || justPressedWindow > 0;
	}
	
	public override bool CheckKeyPressed(int playerIndex){
		bool inControl = (InControl.InputManager.Devices.Count > playerIndex);
		
		if(released){
			if((playerIndex == 0 && Input.GetKeyDown(KeyCode.LeftArrow)) || (playerIndex == 1 && Input.GetKeyDown(KeyCode.J)) || (inControl && InControl.InputManager.Devices[playerIndex].Direction.Vector.x < -.5f)){
				released = false;
				return true;
			}
		}
		return false;
	}

	public override bool CheckKeyHeld(int playerIndex){
		bool inControl = (InControl.InputManager.Devices.Count > playerIndex);
		if((playerIndex == 0 && Input.GetKey(KeyCode.LeftArrow)) || (playerIndex == 1 && Input.GetKey(KeyCode.J)) || (inControl && InControl.InputManager.Devices[playerIndex].Direction.Vector.x < -.5f)){
			released = false;
			return true;
		}
		return false;
	}
	
	public override bool CheckKeyReleased(int playerIndex){
		bool inControl = (InControl.InputManager.Devices.Count > playerIndex);
		if(!released){
			if(inControl){
				released = InControl.InputManager.Devices[playerIndex].Direction.Vector.x >= -.5f;
				return released;
			}
			released = (playerIndex == 0 && !Input.GetKey(KeyCode.LeftArrow)) || (playerIndex == 1 && !Input.GetKey(KeyCode.J));
			return released;
		}
		return false;
	}
}
