/*
 * Keeps a pool of sprite objects for one parallax sprite. Spawn reuses a deactivated object or
 * builds a new one. A new object gets a SpriteRenderer set from the stored sorting layer, order
 * and material, a tag pointing back to this pool, the parallax layer and a uniform scale. Spawn
 * then centres the object halfWidth beyond the given edge. Despawn hides the object and stacks it
 * for the next Spawn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class SpriteElementParrallax
{
	public Sprite sprite;
	public string sortingLayerName;
	public int sortingLayer;
	public Material material;
	public float halfWidth;
	public float scaleSize;

	public Stack<GameObject> inactives = new Stack<GameObject>();

	public GameObject Spawn (Transform parent, Vector3 posSpawn, bool isRight, bool isMove = false, float speed = 1f)
	{
		GameObject go;
		if (inactives.Count == 0) {
			go = new GameObject (sprite.name);
			SpriteRenderer sprRenderer = go.AddComponent<SpriteRenderer> ();
			sprRenderer.sprite = sprite;
			sprRenderer.sortingLayerName = sortingLayerName;
			sprRenderer.sortingOrder = sortingLayer;
			sprRenderer.material = material;
			// The controller reads this tag to return the object to its own pool and to step its
			// edge positions by halfWidth.
			go.AddComponent<SpriteElementIdentify> ().element = this;
			go.layer = LayerMask.NameToLayer (DefineLayerName.ParallaxLayer);
			go.transform.SetParent (parent);
			// Scale and mover are only set when an object is built. A reused object keeps them
			// unchanged.
			go.transform.localScale = new Vector3 (scaleSize, scaleSize, scaleSize);
			if (isMove)
				go.AddComponent<SpriteElementMove> ().speed = speed;
		} else {
			go = inactives.Pop ();
		}

		if (isRight) {
			// With posSpawn.x 1 and halfWidth 2.5, the centre lands at 3.5 going right or -1.5
			// going left.
			go.transform.localPosition = new Vector3 (posSpawn.x + halfWidth, posSpawn.y);
		} else {
			go.transform.localPosition = new Vector3 (posSpawn.x - halfWidth, posSpawn.y);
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

class SpriteElementIdentify: MonoBehaviour
{
	public SpriteElementParrallax element;
}

class SpriteElementMove: MonoBehaviour
{
	public float speed = 1f;

	// Update is called once per frame
	void Update ()
	{
		// Each frame the object slides left by speed times delta. A negative speed slides it
		// right.
		transform.Translate (-Vector3.right * Time.deltaTime * speed);
	}
}
