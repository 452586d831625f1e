/*
 * Persistent singleton that covers scene changes with a CanvasGroup overlay. It fades in, loads
 * the scene asynchronously, waits a set delay, fades out and then hides the overlay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class LoadingTransition : MonoBehaviour {

	public CanvasGroup uiLoading;

	public float speedFading = 3f;

	public static LoadingTransition Instance
    {
        get;
        private set;
    }

	void Awake()
	{
        // A second copy, for example one in a reloaded scene, destroys itself so Instance keeps
        // the first. The survivor persists across loads, so its coroutine outlives the scene it
        // started in.
        if (Instance != null && Instance != this) 
        {
            Destroy(this.gameObject);
            return;
        } 
        else
        {
            Instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
	}

    /// <summary>
    /// Loads the syc level.
    /// </summary>
    /// <param name="scene">Scene.</param>
    /// <param name="offsetTimeLoading">Offset time loading.</param>
	public void LoadSycLevel(string scene,float offsetTimeLoading)
	{
		uiLoading.gameObject.SetActive(true);
		StartFade(scene,offsetTimeLoading);
	}

	void StartFade(string scene,float offsetTimeLoading)
	{
		StartCoroutine(RunFade(scene,offsetTimeLoading));
	}

	IEnumerator RunFade(string scene,float offsetTimeLoading)
	{
		uiLoading.alpha = 0;
		while ( uiLoading.alpha < 1)
		{
			// Alpha rises by speedFading per second, so the default of 3 takes about a third of a
			// second.
			uiLoading.alpha = Mathf.MoveTowards(uiLoading.alpha,1f,Time.deltaTime * speedFading);
			yield return null;
		}
		uiLoading.alpha = 1;
        AsyncOperation _sycLoad
            = SceneManager.LoadSceneAsync(scene);
        while (!_sycLoad.isDone)
        {
            yield return null;
        }
        _sycLoad.allowSceneActivation = true;

		// WaitForSeconds counts scaled time, so this delay stretches when Time.timeScale is below
		// 1 and stalls at 0.
		yield return new WaitForSeconds(offsetTimeLoading);

		while ( uiLoading.alpha > 0.02f)
		{
			uiLoading.alpha = Mathf.MoveTowards(uiLoading.alpha,0f,Time.deltaTime * speedFading);
			yield return null;
		}
		uiLoading.gameObject.SetActive(false);
	}
}
