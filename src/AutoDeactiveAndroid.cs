using UnityEngine;

public class AutoDeactiveAndroid : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        // Deactivates its GameObject on Awake, with no platform check.
        gameObject.SetActive(false);
    }
}
