using UnityEngine;

public class Rotate : MonoBehaviour {

	Vector3 angle;

	// Use this for initialization
	void Start () {
		angle = this.transform.eulerAngles;
	}
	
	// Update is called once per frame
	void Update () {
		// Scaled by frame time, so this is 100 degrees per second: one full turn takes 3.6
		// seconds.
		angle.y += Time.deltaTime * 100;
		this.transform.eulerAngles = angle;
	}
}
