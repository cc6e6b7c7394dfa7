/*
 * Holds the game's audio clips for other code through the static Instance, set in Start, which
 * also plays the attached AudioSource and unloads unused assets.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public AudioClip carSoundSeamless;
	public AudioClip BulletOneShot;
	public AudioClip MissileShot;
	public AudioClip MissileSound;
	public AudioClip MissileExplosion;
	public AudioClip CarExplosion;
	public AudioClip carStart;
	public AudioClip carRepeat;
	public AudioClip[] hitSounds;

	public static SoundManager Instance;

	// Use this for initialization
	void Start () {
		Instance = null;
		Instance = this;
		GetComponent<AudioSource>().Play();
		Resources.UnloadUnusedAssets() ;
	}
}
