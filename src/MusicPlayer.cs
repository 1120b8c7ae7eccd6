using UnityEngine;

public class musicPlayer : MonoBehaviour {
    int lastSong = -1;
    public AudioClip[] songs;

	// Use this for initialization
	void Start () {
        audio.ignoreListenerVolume = true;
	}
	
	// Update is called once per frame
	void Update () {
        if (!audio.isPlaying) {
            // A draw equal to lastSong is skipped and retried next frame, so no track repeats back
            // to back, unless it is the only one.
            int num = Random.Range(0, songs.Length);

            if (num != lastSong || songs.Length == 1) {
                audio.clip = songs[num];
                audio.Play();
                lastSong = num;
            }
        }
	}
}
