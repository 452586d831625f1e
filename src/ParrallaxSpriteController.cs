using UnityEngine;
using System.Collections.Generic;

public class ParrallaxSpriteController : MonoBehaviour
{
	public string sortingLayerName = "Background";
	public int sortLayerIndex = 2;
	public Sprite[] sprites;
	public Material spriteMaterial;
	[Header("Speed move (Optional)")]
	[Space(20)]
	public bool isMove;
	public float speedMove = 1f;

	public Type typeSpawn;

	List<SpriteElementParrallax> elements;
	List<Transform> activeElements;

	Transform mainCamera;
	public int numberInitial = 3;
	float widthScreen;

	Vector3 lastPos;
	Vector3 headPos;
	float scaleSize;
	float widthSprite;

	[Header("Random spawn setting (Optional)")]
	[Range(0.01f, 1)]
	[Space(20)]
	public float intensity = 1;
	public float offsetSpawn;

	void Awake ()
	{
		mainCamera = Camera.main.transform;
		activeElements = new List<Transform> ();
		//Caculate scaleSize when spawn element
		float zCamAbsulute = Camera.main.transform.position.z;
		float zChildAbsulute = zCamAbsulute - this.transform.position.z;
		scaleSize = zChildAbsulute / zCamAbsulute;
	}

	void OnEnable ()
	{
		//Caculate scaleSize when spawn element
		float zCamAbsulute = Camera.main.transform.position.z;
		float zChildAbsulute = zCamAbsulute - this.transform.position.z;
		scaleSize = zChildAbsulute / zCamAbsulute;
		widthScreen = Camera.main.orthographicSize * Screen.width * 2 / Screen.height;
		widthScreen *= scaleSize;

		if (sprites.Length == 0) {
#if UNITY_EDITOR
			Debug.LogError ("No sprites found");
#endif
			return;
		}
	}

	public void Initial ()
	{
		//Init sprite one time
		elements = new List<SpriteElementParrallax> ();
		for (int i = 0; i < sprites.Length; i++) {
			SpriteElementParrallax sle = new SpriteElementParrallax ();
			sle.sprite = sprites [i];
			sle.halfWidth = sprites [i].bounds.size.x * scaleSize / 2f - scaleSize * 0.02f;
			sle.sortingLayerName = sortingLayerName;
			sle.sortingLayer = sortLayerIndex;
			sle.material = spriteMaterial;
			sle.scaleSize = scaleSize;
			elements.Add (sle);
		}

		lastPos = new Vector3 (-elements[0].halfWidth, 0);
		headPos = new Vector3 (-elements[0].halfWidth, 0);

		activeElements.Clear ();

		switch (typeSpawn) {
			case Type.Continuous:
				{
					for (int i = 0; i < numberInitial; i++) {
						activeElements.Add (SpawnElement (elements [0], true).transform);
					}
				}
				break;
			case Type.Random:
				for (int i = 0; i < numberInitial; i++) {
					activeElements.Add (SpawnRandomElement (elements, true).transform);
				}
				break;
			case Type.None:
				activeElements.Add (SpawnElement (elements [0], true).transform);
				break;
		}
	}

	GameObject SpawnRandomElement (List<SpriteElementParrallax> listEle, bool isRight)
	{
		float offset = (1 / intensity) - 1;
		SpriteElementParrallax ele = listEle [Random.Range (0, listEle.Count)];
		GameObject result = null;
		if (isRight) {
			result = ele.Spawn (this.transform, lastPos, true, isMove, speedMove);
			lastPos += new Vector3 (ele.halfWidth * 2 + offset, 0);
		} else {
			result = ele.Spawn (this.transform, headPos, false, isMove, speedMove);
			headPos -= new Vector3 (ele.halfWidth * 2 + offset, 0);
		}
		return result;
	}

	GameObject SpawnElement (SpriteElementParrallax ele, bool isRight)
	{
		GameObject result = null;
		if (isRight) {
			result = ele.Spawn (this.transform, lastPos, true, isMove, speedMove);
			lastPos += new Vector3 (ele.halfWidth * 2, 0);
		} else {
			result = ele.Spawn (this.transform, headPos, false, isMove, speedMove);
			headPos -= new Vector3 (ele.halfWidth * 2, 0);
		}
		return result;
	}

	void LateUpdate ()
	{
		if (activeElements.Count != 0) {
			switch (typeSpawn) {
				case Type.Continuous:
					SpawnContinuous ();
					break;
				case Type.Random:
					SpawnRandom ();
					break;
				default:
					transform.position = new Vector3 (mainCamera.position.x, this.transform.position.y, this.transform.position.z);
					break;
			}
		}

		//Make parrallax sprite move
		if (isMove) {
			if (speedMove > 0) {
				lastPos = new Vector3 (lastPos.x - Time.deltaTime * speedMove, lastPos.y);
			} else if (speedMove < 0) {
				headPos = new Vector3 (headPos.x - Time.deltaTime * speedMove, headPos.y);
			}
		}
	}

	void SpawnContinuous ()
	{
		//spawn element in head end end tail
		if (activeElements [activeElements.Count - 1].position.x < mainCamera.position.x + 3) {
			activeElements.Add (SpawnElement (elements [0], true).transform);
		}

		if (activeElements [0].position.x > mainCamera.position.x - 3) {
			activeElements.Insert (0, SpawnElement (elements [0], false).transform);
		}

		//remove element faron main camera
		if (activeElements [activeElements.Count - 1].position.x > mainCamera.position.x + widthScreen * 2 + widthScreen + 1) {
			Transform childRemove = activeElements [activeElements.Count - 1];
			lastPos -= new Vector3 (childRemove.GetComponent<SpriteElementIdentify> ().element.halfWidth * 2, 0);
			childRemove.GetComponent<SpriteElementIdentify> ().element.Despawn (childRemove.gameObject);
			activeElements.RemoveAt (activeElements.Count - 1);
		}

		if (activeElements [0].position.x < mainCamera.position.x - widthScreen * 2 - widthScreen - 1) {
			Transform childRemove = activeElements [0];
			headPos += new Vector3 (childRemove.GetComponent<SpriteElementIdentify> ().element.halfWidth * 2, 0);
			childRemove.GetComponent<SpriteElementIdentify> ().element.Despawn (childRemove.gameObject);
			activeElements.RemoveAt (0);
		}
	}

	void SpawnRandom ()
	{
		//spawn element in head end end tail
		if (activeElements [activeElements.Count - 1].position.x < mainCamera.position.x + scaleSize + scaleSize * offsetSpawn) {
			activeElements.Add (SpawnRandomElement (elements, true).transform);
		}

		if (activeElements [0].position.x > mainCamera.position.x - 1) {
			activeElements.Insert (0, SpawnRandomElement (elements, false).transform);
		}

		//remove element faron main camera
		if (activeElements [activeElements.Count - 1].position.x > mainCamera.position.x + widthScreen * 2 + widthScreen + 1) {
			Transform childRemove = activeElements [activeElements.Count - 1];
			lastPos -= new Vector3 (childRemove.GetComponent<SpriteElementIdentify> ().element.halfWidth * 2 + (1 / intensity) - 1, 0);
			childRemove.GetComponent<SpriteElementIdentify> ().element.Despawn (childRemove.gameObject);
			activeElements.RemoveAt (activeElements.Count - 1);
		}

		if (activeElements [0].position.x < mainCamera.position.x - widthScreen * 2 - widthScreen - 1) {
			Transform childRemove = activeElements [0];
			headPos += new Vector3 (childRemove.GetComponent<SpriteElementIdentify> ().element.halfWidth * 2 + (1 / intensity) - 1, 0);
			childRemove.GetComponent<SpriteElementIdentify> ().element.Despawn (childRemove.gameObject);
			activeElements.RemoveAt (0);
		}
	}

	[ContextMenu ("Clear")]
	void Clear ()
	{
		while (transform.childCount != 0) {
			DestroyImmediate (transform.GetChild (0).gameObject);
		}
	}

	public enum Type
	{
		None,
		Random,
		Continuous,
	}

}
