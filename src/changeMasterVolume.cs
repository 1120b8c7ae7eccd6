using UnityEngine;

public class changeMasterVolume : MonoBehaviour {

	// Sets the master volume; the music ignores it, so only the effects change.
	public void setVolume(float volume) {
		AudioListener.volume = volume;
	}
}
