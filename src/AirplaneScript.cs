using UnityEngine;

public class AirplaneScript : MonoBehaviour {

	public float Speed;
	
	// Moves along x by Speed each frame.
	void Update () {
		transform.localPosition = new Vector3(transform.localPosition.x + Speed, transform.localPosition.y, transform.localPosition.z);
	}
}
