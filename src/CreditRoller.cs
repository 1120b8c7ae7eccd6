using UnityEngine;

public class creditRoller : MonoBehaviour {
    public Transform rollIt;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Rises 1.5 units per second of scaled time, so it stops while time is frozen.
        rollIt.localPosition += new Vector3(0, Time.deltaTime * 1.5f, 0);
	}
}
