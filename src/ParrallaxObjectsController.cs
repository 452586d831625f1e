using UnityEngine;
using System.Collections.Generic;

public class ParrallaxObjectsController : MonoBehaviour
{
	public ObjectsSpawnParrallax[] listPrefabs;
	public Type typeSpawn;

	List<ObjectsElementParrallax> elements;
	List<Transform> activeElements;

	Transform mainCamera;
	public int numberInitial = 3;
	float widthScreen;

	Vector3 tailPos;
	Vector3 headPos;

	[Header("Speed move (Optional)")]
	[Space(20)]
	public bool isMove;
	public float speedMove = 1f;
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

		if (listPrefabs.Length == 0) {
#if UNITY_EDITOR
			Debug.LogError ("No sprites found");
#endif
			return;
		}

		elements = new List<ObjectsElementParrallax> ();
		for (int i = 0; i < listPrefabs.Length; i++) {
			ObjectsElementParrallax sle = new ObjectsElementParrallax ();
			sle.prefabObj = listPrefabs [i].prefab;
			sle.width = listPrefabs [i].width * scaleSize;
			sle.scaleSize = scaleSize;
			elements.Add (sle);
		}

		Initial ();
	}

	void Initial ()
	{
		tailPos = new Vector3 (-elements [0].width / 2f, 0);
		headPos = new Vector3 (-elements [0].width / 2f, 0);

		// Pieces of an earlier enable belong to the pools OnEnable has just replaced.
		Clear ();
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

	GameObject SpawnRandomElement (List<ObjectsElementParrallax> listEle, bool isRight)
	{
		float offset = (1 / intensity) - 1;
		ObjectsElementParrallax ele = listEle [Random.Range (0, listEle.Count)];
		GameObject result = null;
		if (isRight) {
			result = ele.Spawn (this.transform, tailPos, true, isMove, speedMove);
			tailPos += new Vector3 (ele.width + offset, 0);
		} else {
			result = ele.Spawn (this.transform, headPos, false, isMove, speedMove);
			headPos -= new Vector3 (ele.width + offset, 0);
		}
		return result;
	}

	GameObject SpawnElement (ObjectsElementParrallax ele, bool isRight)
	{
		GameObject result = null;
		if (isRight) {
			result = ele.Spawn (this.transform, tailPos, true, isMove, speedMove);
			tailPos += new Vector3 (ele.width, 0);
		} else {
			result = ele.Spawn (this.transform, headPos, false, isMove, speedMove);
			headPos -= new Vector3 (ele.width, 0);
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
				tailPos = new Vector3 (tailPos.x - Time.deltaTime * speedMove, tailPos.y);
			} else if (speedMove < 0) {
				headPos = new Vector3 (headPos.x - Time.deltaTime * speedMove, headPos.y);
			}
		}
	}

	void SpawnContinuous ()
	{
		//spawn element in head end end tail
		if (activeElements [activeElements.Count - 1].position.x < mainCamera.position.x + scaleSize) {
			activeElements.Add (SpawnElement (elements [0], true).transform);
		}

		if (activeElements [0].position.x > mainCamera.position.x - 1) {
			activeElements.Insert (0, SpawnElement (elements [0], false).transform);
		}

		//remove element faron main camera
		if (activeElements [activeElements.Count - 1].position.x > mainCamera.position.x + widthScreen * 2 + widthScreen + 1) {
			Transform childRemove = activeElements [activeElements.Count - 1];
			tailPos -= new Vector3 (childRemove.GetComponent<ObjectElementIdentify> ().element.width, 0);
			childRemove.GetComponent<ObjectElementIdentify> ().element.Despawn (childRemove.gameObject);
			activeElements.RemoveAt (activeElements.Count - 1);
		}

		if (activeElements [0].position.x < mainCamera.position.x - widthScreen * 2 - widthScreen - 1) {
			Transform childRemove = activeElements [0];
			headPos += new Vector3 (childRemove.GetComponent<ObjectElementIdentify> ().element.width, 0);
			childRemove.GetComponent<ObjectElementIdentify> ().element.Despawn (childRemove.gameObject);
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
			tailPos -= new Vector3 (childRemove.GetComponent<ObjectElementIdentify> ().element.width + (1 / intensity) - 1, 0);
			childRemove.GetComponent<ObjectElementIdentify> ().element.Despawn (childRemove.gameObject);
			activeElements.RemoveAt (activeElements.Count - 1);
		}

		if (activeElements [0].position.x < mainCamera.position.x - widthScreen * 2 - widthScreen - 1) {
			Transform childRemove = activeElements [0];
			headPos += new Vector3 (childRemove.GetComponent<ObjectElementIdentify> ().element.width + (1 / intensity) - 1, 0);
			childRemove.GetComponent<ObjectElementIdentify> ().element.Despawn (childRemove.gameObject);
			activeElements.RemoveAt (0);
		}
	}

	[ContextMenu("Clear")]
	void Clear ()
	{
		while (transform.childCount != 0) {
			DestroyImmediate (transform.GetChild (0).gameObject);
		}
	}

	[System.Serializable]
	public struct ObjectsSpawnParrallax
	{
		public GameObject prefab;
		public float width;
	}

	public enum Type
	{
		None,
		Random,
		Continuous,
	}

}
