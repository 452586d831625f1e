/*
 * Keeps a pool of copies of one prefab for a parallax strip. Spawn either reuses a deactivated
 * copy or builds a new child that is tagged, put on the parallax layer and scaled. It then places
 * the copy so that one of its edges touches the given point. Despawn deactivates the copy and
 * stacks it for reuse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class ObjectsElementParrallax
{
	public GameObject prefabObj;
	public float width;
	public float scaleSize;
	public Stack<GameObject> inactives = new Stack<GameObject>();

	public GameObject Spawn (Transform parent, Vector3 posSpawn, bool isRight, bool isMove = false, float speed = 1f)
	{
		GameObject go;
		if (inactives.Count == 0) {
			go = GameObject.Instantiate (prefabObj);
			go.name = prefabObj.name;
			// This tag lets a controller find the pool that made the copy when it is removed.
			go.AddComponent<ObjectElementIdentify> ().element = this;
			go.layer = LayerMask.NameToLayer (DefineLayerName.ParallaxLayer);
			go.transform.SetParent (parent);
			go.transform.localScale = new Vector3 (scaleSize, scaleSize, scaleSize);
			// The mover is only added when a copy is built, so a reused copy keeps the speed it
			// was built with.
			if (isMove)
				go.AddComponent<ObjectElementMove> ().speed = speed;
		} else {
			go = inactives.Pop ();
		}

		if (isRight) {
			// The centre goes half a width past the edge. With posSpawn.x 0 and width 4, the
			// centre ends at 2 going right or -2 going left.
			go.transform.localPosition = new Vector3 (posSpawn.x + width / 2f, posSpawn.y);
		} else {
			go.transform.localPosition = new Vector3 (posSpawn.x - width / 2f, posSpawn.y);
		}

		go.gameObject.SetActive (true);

		return go;
	}

	public void Despawn (GameObject gameObject)
	{
		gameObject.SetActive (false);
		inactives.Push (gameObject);
	}
}

class ObjectElementIdentify: MonoBehaviour
{
	public ObjectsElementParrallax element;
}

class ObjectElementMove: MonoBehaviour
{
	public float speed = 1f;

	void Update ()
	{
		// A negative speed moves the copy right instead of left.
		transform.Translate (-Vector3.right * Time.deltaTime * speed);
	}
}
