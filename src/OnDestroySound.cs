/*
 * Plays one randomly chosen explosion clip on a new short-lived object, so the sound can outlive
 * the ship that calls it. Start clamps volume to 0–1 and pitch to -3–3. The sound object is
 * destroyed after deadAfterSeconds.
 */
using UnityEngine;

public class OnDestroySound : MonoBehaviour 
{	
	public AudioClip[] explosionSounds;
	public float volume = 1;
	public float pitch = 1;
	public int deadAfterSeconds = 3;
	
	void Start ()
	{
		volume = Mathf.Clamp(volume,0,1);
		pitch = Mathf.Clamp(pitch,-3,3);
	}
	
	public void ApplyExplosionSound()
	{
		GameObject sndpiece = new GameObject("explosionsound");
		sndpiece.AddComponent("AudioSource");
		sndpiece.AddComponent("SoundTimeScalePitcher");
		
		sndpiece.audio.clip = explosionSounds[Random.Range(0,explosionSounds.Length)];
		sndpiece.audio.loop = false;
		sndpiece.audio.volume = volume;
		sndpiece.audio.pitch = pitch;
		sndpiece.audio.Play();
		Destroy(sndpiece,deadAfterSeconds);
	}
}
