using UnityEngine;

public class SoundTimeScalePitcher : MonoBehaviour 
{
	// Update is called once per frame
	void Update () 
	{
		if(audio)
		{
			// Sounds slow with game time; at timeScale 0 the pitch is 0.
			audio.pitch = Time.timeScale;
		}
	}
}
