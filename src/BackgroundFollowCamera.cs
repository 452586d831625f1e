/*
 * Each frame, even in edit mode, moves this object to the main camera's x and y but keeps its own
 * z.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BackgroundFollowCamera : MonoBehaviour
{
		Transform mainCamera;

		void Awake ()
		{
				mainCamera = Camera.main.transform;
		}

		void Update ()
		{
				if (mainCamera) {
						transform.position = new Vector3 (mainCamera.transform.position.x, mainCamera.transform.position.y, transform.position.z);		
				}
		}
}
