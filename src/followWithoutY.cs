using UnityEngine;

/// <summary>
/// Copies the target's x and z and keeps its own height.
/// </summary>
public class followWithoutY : MonoBehaviour {

	public bool move;
	public bool rotate;
	public Transform target;
	Transform myTransform;

	// Use this for initialization
	void Start () {
		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (move)
		{
			myTransform.position = new Vector3(target.position.x, myTransform.position.y, target.position.z);
		}

		if (rotate)
		{
			// Takes only the target's yaw, so the object stays upright.
			myTransform.rotation = Quaternion.AngleAxis(target.rotation.eulerAngles.y, Vector3.up);
		}
	}
}
