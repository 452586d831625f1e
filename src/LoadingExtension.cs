/*
 * Forwards a scene load to the LoadingTransition singleton, which must already exist.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class LoadingExtension
{
	public static void LoadSycLevel(string scene,float offsetTimeLoading)
	{
		LoadingTransition.Instance.LoadSycLevel(scene,offsetTimeLoading);
	}
}
