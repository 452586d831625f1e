/*
 * Once InitialFollowCharacter supplies a target, LateUpdate pulls this object's x toward the
 * target's x each frame, leaving y and z alone. StopFollow ends the pull and puts x exactly on the
 * target.
 */
using UnityEngine;
using System.Collections;

public class CameraFollowCharacter : MonoBehaviour
{

		IEnumerator coroutineFollow;
		Vector3 currentVelocity;

		Transform followTarget;
		bool isFollow;

		public void InitialFollowCharacter (Transform followTarget)
		{
				coroutineFollow = FollowProcess (followTarget);
				this.followTarget = followTarget;
				isFollow = true;
				Application.targetFrameRate = 60;
		}

		public void StopFollow ()
		{
				isFollow = false;
				// This sets x to the target's x and removes any remaining smoothing lag.
				// followTarget is only set by InitialFollowCharacter, so that call must come
				// first.
				transform.position = new Vector3 (followTarget.transform.position.x, transform.position.y, transform.position.z);
		}

		void LateUpdate ()
		{
				if (isFollow) {
						Vector3 _positonTarget = new Vector3 (followTarget.position.x, transform.position.y, transform.position.z);
						// With one frame's delta as the smoothing time, each frame covers most of
						// the remaining gap, and currentVelocity carries over between frames.
						transform.position = Vector3.SmoothDamp (transform.position, _positonTarget, ref currentVelocity, Time.deltaTime);
				}

		}

		IEnumerator FollowProcess (Transform followTarget)
		{
				while (true) {
						Vector3 _positonTarget = new Vector3 (followTarget.position.x, transform.position.y, transform.position.z);
						transform.position = Vector3.SmoothDamp (transform.position, _positonTarget, ref currentVelocity, Time.deltaTime);
						yield return null;
				}	
		}

		IEnumerator WaitForStopFollow ()
		{
				yield return new WaitForSeconds (1f);
				StopCoroutine (coroutineFollow);
		}
}
