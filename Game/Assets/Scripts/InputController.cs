/*
 * Abstract base for player input. Start builds one Key object per button plus the combination
 * keys, and Update(playerIndex) polls them and calls the abstract action methods that a subclass
 * implements. Directional body busters fire in two stages. While the combination is detected, the
 * Hold method runs and lastSmashed remembers that combination. Once it is no longer held, the
 * release method runs once and lastSmashed is cleared. Start must run before Update, because the
 * keys are created there.
 */
using UnityEngine;
using InControl;

// get all input keys together so we can  check them together for combination inputs
public abstract class InputController : MonoBehaviour {
	private Keys Keys;
	public StartKey startKey;
	public DownKey downKey;
	public UpKey upKey;
	public LeftKey leftKey;
	public RightKey rightKey;
	public AKey aKey;
	public XKey xKey;
	public BKey bKey;
	public YKey yKey;
    public RightStick rightStick;
	public RightBumperKey rightBumperKey;
	public LeftBumperKey leftBumperKey;
	public RightTriggerKey rightTriggerKey;
	public LeftTriggerKey leftTriggerKey;
	
	public Key bodyBuster, tripleBodyBuster, leftBodyBuster, rightBodyBuster, upBodyBuster, downBodyBuster, aerialDownBodyBuster,
		runeBuster, lastSmashed; 
	
	protected virtual void Start () {
		Keys = new Keys();
		startKey = new StartKey();
		downKey = new DownKey();
		upKey = new UpKey();
		leftKey = new LeftKey();
		rightKey = new RightKey();
		aKey = new AKey();
		xKey = new XKey();
		bKey = new BKey();
		yKey = new YKey();
        rightStick = new RightStick();
		rightBumperKey = new RightBumperKey();
		leftBumperKey = new LeftBumperKey();
		rightTriggerKey = new RightTriggerKey();
		leftTriggerKey = new LeftTriggerKey();
		
		
		//key combinations!
		bodyBuster = xKey;
		// Matches three X presses in order, each within the TimedKey default of 0.1 s after the
		// one before.
		tripleBodyBuster = new TimedKey(new Key[]{xKey, xKey, xKey});
		// MultiKey accepts both keys detected in the same call, or pressed in either order within
		// 0.1 s.
		leftBodyBuster = new MultiKey(new Key[]{xKey, leftKey});
		rightBodyBuster = new MultiKey(new Key[]{xKey, rightKey});
		upBodyBuster = new MultiKey(new Key[]{xKey, upKey});
		downBodyBuster = new MultiKey(new Key[]{xKey, downKey});
		runeBuster = yKey;
	}

    abstract public void Jump();
    abstract public void MoveLeft();
    abstract public void MoveRight();
    abstract public void Crouch();
    
    abstract public void BodyBuster();
    abstract public void LeftBodyBuster();
    abstract public void RightBodyBuster();
    abstract public void UpBodyBuster();
    abstract public void DownBodyBuster();

    abstract public void LeftBodyBusterHold();
    abstract public void RightBodyBusterHold();
    abstract public void UpBodyBusterHold();
    abstract public void DownBodyBusterHold();
	abstract public void RuneBuster ();
	
	
	/// <summary>
	/// Only one branch of this chain runs per call, so left has priority over right, up and down. A
	/// plain X press counts only when no directional combination was detected or released.
	/// </summary>
	protected virtual void Update(int playerIndex){
        //leftBodyBuster has to be here because we don't want any other Body Buster from going through.
        if (leftBodyBuster.CheckKey(playerIndex))
        {
            LeftBodyBusterHold();
            lastSmashed = leftBodyBuster;
        }
        else if (lastSmashed == leftBodyBuster && !leftBodyBuster.CheckKeyHeld(playerIndex))
		{
			// This release stage is reached when left was the last combination seen and is no
			// longer held; setting lastSmashed to null stops it from firing again.
			LeftBodyBuster();
			lastSmashed = null;
		}
		else if(rightBodyBuster.CheckKey(playerIndex))
		{
            RightBodyBusterHold();
            lastSmashed = rightBodyBuster;
		}
		else if (lastSmashed == rightBodyBuster && !rightBodyBuster.CheckKeyHeld(playerIndex))
		{
			RightBodyBuster();
			lastSmashed = null;
		}
		else if(upBodyBuster.CheckKey(playerIndex))
		{
            UpBodyBusterHold(); 
            lastSmashed = upBodyBuster;
		}
		else if (lastSmashed == upBodyBuster && !upBodyBuster.CheckKeyHeld(playerIndex))
		{
			UpBodyBuster();
			lastSmashed = null;
		}
		else if(downBodyBuster.CheckKey(playerIndex))
		{
            DownBodyBusterHold();
            lastSmashed = downBodyBuster;
		}
		else if(lastSmashed == downBodyBuster && !downBodyBuster.CheckKeyHeld(playerIndex)){
			DownBodyBuster();
			lastSmashed = null;
		}
		else if (bodyBuster.CheckKey(playerIndex))
		{
			BodyBuster();
		}
		
		// This check sits outside the chain, so a rune press can fire in the same call as any body
		// buster.
		if(runeBuster.CheckKey(playerIndex))
		{
			RuneBuster();
		}
	}
}
