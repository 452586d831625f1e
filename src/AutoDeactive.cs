/*
 * Returns a pooled object to SmartPool timeAlive seconds after each enable.
 */
using UnityEngine;
using System.Collections;

public class AutoDeactive : MonoBehaviour {
	public float timeAlive = 0.2f;
	void OnEnable()
	{
		StartCoroutine(DeactiveByTime(timeAlive));
	}
	
	IEnumerator DeactiveByTime(float time)
	{
		yield return new WaitForSeconds(timeAlive);
		SmartPool.Despawn(gameObject);
	}
}
