/*
 * Loads sound clip arrays from Resources folders at startup and exposes itself through a static
 * reference that the static Play methods read. Each Play method either picks a random clip from an
 * array or uses a single assigned clip, then hands it to PlayClipAt. PlayClipAt spawns a temporary
 * GameObject with its own AudioSource for every sound. Start must have run before any static Play
 * call, because each one dereferences AudioMan. Looping clips keep playing, while one-shots remove
 * their object once the clip ends.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	/// <summary>
	/// Set in Start, so if more than one AudioManager starts, the last one to start wins.
	/// </summary>
	public static AudioManager AudioMan;

	public AudioClip menuTheme;
	public AudioClip levelTheme;
	public AudioClip levelAmbience;

	public AudioClip[] title;
	public AudioClip[] jump;
	public AudioClip[] drunkanDialog;
	public AudioClip[] drunkanHit;
	public AudioClip[] drunkanAttack;
	public AudioClip[] drunkanSpeedRune;
	public AudioClip[] drunkanDefenseRune;
	public AudioClip[] drunkanAttackRune;
	public AudioClip glassSmash;
	public AudioClip[] drunkanFarts;
	
	void Start () {
		AudioMan = this;
		title = Resources.LoadAll<AudioClip>("Sounds/Announcer/Title");
		jump = Resources.LoadAll<AudioClip>("Sounds/Jump");
		drunkanDialog = Resources.LoadAll<AudioClip>("Sounds/Dialogue");
		drunkanAttack = Resources.LoadAll<AudioClip>("Sounds/Attack");
		drunkanHit = Resources.LoadAll<AudioClip>("Sounds/Hit");
		drunkanSpeedRune = Resources.LoadAll<AudioClip>("Sounds/Runes/Speed");
		drunkanAttackRune = Resources.LoadAll<AudioClip>("Sounds/Runes/Attack");
		drunkanDefenseRune = Resources.LoadAll<AudioClip>("Sounds/Runes/Defense");
		drunkanFarts = Resources.LoadAll<AudioClip>("Sounds/Fart");
		// The ambience loops from startup on, and nothing in this class stops it.
		PlayLevelAmbience();
	}

	public static AudioSource PlayClipAt(AudioClip clip, Vector3 pos, bool loop=false)
	{
		GameObject tempGO = new GameObject("TempAudio");
		tempGO.transform.position = pos;
		// When no manager exists the source is still created, just left unparented.
		if (AudioMan) {
			tempGO.transform.parent = AudioMan.transform;
		}
		AudioSource aSource = tempGO.AddComponent<AudioSource>();
		aSource.clip = clip;
		aSource.volume = 0.8f;
		aSource.Play();
		if (loop)
		{
			aSource.loop = loop;
		}
		else
		{
			// One-shots destroy their holder after exactly the clip length. Looping sources are
			// never destroyed here, so the caller keeps them through the returned AudioSource.
			Destroy(tempGO, clip.length);
		}
		return aSource;
	}

	public static AudioClip RandomClip (AudioClip[] clips) {
		// The integer Random.Range excludes its max. With 3 clips the index is 0, 1 or 2, and an
		// empty array throws.
		return clips[Random.Range(0, clips.Length)];
	}

	public static void PlayMenuTheme() {
		PlayClipAt(AudioMan.menuTheme, Vector3.zero, true);
	}
	
	public static void PlayLevelTheme() {
		PlayClipAt(AudioMan.levelTheme, Vector3.zero, true);
	}

	public static void PlayLevelAmbience() {
		PlayClipAt(AudioMan.levelAmbience, Vector3.zero, true);
	}

	public static void PlayTitle(){
		PlayClipAt(RandomClip(AudioMan.title), Vector3.zero);
	}

	public static void PlayRandomDrunkanDialog(){
		PlayClipAt(RandomClip(AudioMan.drunkanDialog), Vector3.zero);
	}

	public static void PlayRandomDrunkanAttack(){
		PlayClipAt(RandomClip(AudioMan.drunkanAttack), Vector3.zero);
	}

	public static void PlayRandomDrunkanHit(){
		PlayClipAt(RandomClip(AudioMan.drunkanHit), Vector3.zero);
	}

	public static void PlayJump(){
		PlayClipAt(RandomClip(AudioMan.jump), Vector3.zero);
	}

	public static void PlayAttackRune(){
		PlayClipAt(RandomClip(AudioMan.drunkanAttackRune), Vector3.zero);
	}

	public static void PlayDefenseRune(){
		PlayClipAt(RandomClip(AudioMan.drunkanDefenseRune), Vector3.zero);
	}

	public static void PlaySpeedRune(){
		PlayClipAt(RandomClip(AudioMan.drunkanSpeedRune), Vector3.zero);
	}

	public static void PlayGlassSmash(){
		PlayClipAt(AudioMan.glassSmash, Vector3.zero);
	}

	public static void PlayRandomDrunkanFart(){
		// Playback has already started at 0.8, so this raises the volume of the running source.
		AudioSource farting = PlayClipAt(RandomClip(AudioMan.drunkanFarts), Vector3.zero);
		// Make it loud and proud
		farting.volume = 1.0f;
	}
}
