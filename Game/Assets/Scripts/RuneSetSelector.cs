/*
 * Lets one player cycle through rune set objects with left and right, keeping only the current one
 * active and named in the label. On Start or X it saves both players' current sets to PlayerPrefs
 * and loads the fight scene. Start restores the player's previous choice by name. Pairing with
 * otherSelector lets either player's confirm commit both choices.
 */
using UnityEngine;

public class RuneSetSelector : MonoBehaviour
{
    Keys keys;
    StartKey startKey;
    XKey xKey;
    LeftKey leftKey;
    RightKey rightKey;

    public int playerIndex;
    public GameObject[] runeSets;
    public int currentRuneSet;
    public UILabel playerLabel;

    public RuneSetSelector otherSelector;

    void Start()
    {
        keys = new Keys();
        startKey = new StartKey();
        xKey = new XKey();
        leftKey = new LeftKey();
        rightKey = new RightKey();

        // The first set is the default when nothing is saved. If the saved name matches no set,
        // all sets are deactivated and currentRuneSet keeps its prior value.
        string runeName = runeSets[0].name;

        if (playerIndex == 0)
        {
            runeName = PlayerPrefs.GetString("ChosenRuneSetP1", runeName);
        }
        else
        {
            runeName = PlayerPrefs.GetString("ChosenRuneSetP2", runeName);
        }

        for (int i = 0; i < runeSets.Length; i++)
        {
            if (runeSets[i].name == runeName)
            {
                currentRuneSet = i;
                playerLabel.text = runeSets[i].name + " Set";
                runeSets[i].active = true;
            }
            else
            {
                runeSets[i].active = false;
            }
        }
    }

    void Update()
    {
        CheckInput();
    }

    void LateUpdate()
    { 
        // LateUpdate runs after every Update, so this pins the shown set over any movement made
        // earlier in the frame.
        runeSets[currentRuneSet].transform.localPosition = new Vector3(0f, 2.5f, 0f);
    }

    void CheckInput()
    {
        // Confirm the selected rune set
        if (startKey.CheckKey(playerIndex) || xKey.CheckKey(playerIndex))
        {
            string chosenRuneSetName = runeSets[currentRuneSet].name;
            Debug.Log("chosen rune set = " + chosenRuneSetName);

            // The other player's set is saved too, read live from otherSelector even if that
            // player never confirmed.
            if (playerIndex == 0)
            {
                PlayerPrefs.SetString("ChosenRuneSetP1", chosenRuneSetName);
                PlayerPrefs.SetString("ChosenRuneSetP2", otherSelector.runeSets[otherSelector.currentRuneSet].name);
            } else
            {
                PlayerPrefs.SetString("ChosenRuneSetP2", chosenRuneSetName);
                PlayerPrefs.SetString("ChosenRuneSetP1", otherSelector.runeSets[otherSelector.currentRuneSet].name);
            }

            Application.LoadLevel("Master Fight Scene");
        }

        // Left wins when both directions fire in one frame, because right is only checked in the
        // else branch.
        if (leftKey.CheckKeyPressed(playerIndex))
        {
            runeSets[currentRuneSet].active = false;

            // With three sets, moving left from index 0 gives mod(-1, 3) = (-1 + 3) % 3 = 2, which
            // wraps to the last set.
            currentRuneSet = mod(currentRuneSet - 1, runeSets.Length);

            playerLabel.text = runeSets[currentRuneSet].name + " Set";
            runeSets[currentRuneSet].active = true;

            PlayRuneSetSound(runeSets[currentRuneSet].name);
        }
        else if (rightKey.CheckKeyPressed(playerIndex))
        {
            runeSets[currentRuneSet].active = false;

            currentRuneSet = mod(currentRuneSet + 1, runeSets.Length);

            playerLabel.text = runeSets[currentRuneSet].name + " Set";
            runeSets[currentRuneSet].active = true;

            PlayRuneSetSound(runeSets[currentRuneSet].name);
        }

        // Zero out the direction so subsequent checks don't trigger
        leftKey.CheckKeyReleased(playerIndex);
        // Runs every frame, even with no press, because RightKey reports a new press only after
        // this resets its released latch.
        rightKey.CheckKeyReleased(playerIndex);
    }

    public void PlayRuneSetSound(string name)
    {
        // Names are compared lowercased; any name other than speed, defense or attack plays no
        // sound.
        if (name.ToLower() == "speed")
        {
            AudioManager.PlaySpeedRune();
        }
        else if (name.ToLower() == "defense")
        {
            AudioManager.PlayDefenseRune();
        }
        else if (name.ToLower() == "attack")
        {
            AudioManager.PlayAttackRune();
        }
    }

    public int mod(int x, int m)
    {
        // C# % keeps the dividend's sign, so adding m makes the result non-negative for positive
        // m; an m of zero throws DivideByZeroException.
        return (x % m + m) % m;
    }
}
