/*
 * Loads numbered background prefabs from Resources under paths like "Backgrounds/Env_Background01"
 * and swaps them with a fade. LoadNewbackground must run before ChangeBackground. It advances the
 * index, wraps back to 01 when no prefab exists, and holds the loaded prefab. ChangeBackground
 * instantiates that prefab and then clears it. The new background is placed behind the old one,
 * whose material alpha fades out before it is destroyed and the new one becomes current. A
 * matching "Effect_MapNN" child of the main camera is shown for the active index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
//Chứa danh sách các map khi mà map được di chuyển thì sẽ loaddd
public class BackgroundManager : MonoBehaviour
{
    private GameObject currentBackground;
    private GameObject newbackground;
    private GameObject _newPrefab;
    public float speedChange = 0.6f;

    private int currentIndex = 1;
    public int CurrentIndex
    {
        get { return currentIndex; }
    }
    /// <summary>
    /// Grows by one per background and is used negated as the sort order. The first background
    /// sorts at -1 and the next at -2, so each newer one sits behind the previous.
    /// </summary>
    int order = 1;

    const string const_path = "Backgrounds/";
    const string congs_prefixName = "Env_Background";

    private GameObject lastEffect;

    void Awake()
    {
        currentBackground = Instantiate(Resources.Load(const_path + congs_prefixName + currentIndex.ToString("00")), new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0), Quaternion.identity) as GameObject;
        ParrallaxSpriteController[] _sp = currentBackground.GetComponentsInChildren<ParrallaxSpriteController>();
        for (int i = 0; i < _sp.Length; i++)
        {
            _sp[i].sortLayerIndex = -order;
            _sp[i].Initial();
        }
        lastEffect = GetEffectMap(currentIndex);
        lastEffect.SetActive(true);
    }

    public void LoadNewbackground()
    {
        currentIndex++;
        order++;
        _newPrefab = (GameObject)Resources.Load(const_path + congs_prefixName + currentIndex.ToString("00"));
        // Wrap-around: after index 3, if "Env_Background04" does not load, the index resets to 1
        // and "Env_Background01" is loaded instead.
        if (_newPrefab == null)
        {
            currentIndex = 1;
            _newPrefab = (GameObject)Resources.Load(const_path + congs_prefixName + currentIndex.ToString("00"));
        }
        AudioManager.Instance.GameplaySound.PlaySoundBackground(currentIndex);
    }

    public void ChangeBackground()
    {
        newbackground = Instantiate(_newPrefab, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0), Quaternion.identity);
        _newPrefab = null;
        ParrallaxSpriteController[] _sp = newbackground.GetComponentsInChildren<ParrallaxSpriteController>();
        for (int i = 0; i < _sp.Length; i++)
        {
            _sp[i].sortLayerIndex = -order;
            _sp[i].Initial();
        }
        // Only the material of the first ParrallaxSpriteController in the old background is faded.
        StartCoroutine(ActiveEffectChangeBackground(currentBackground.GetComponentInChildren<ParrallaxSpriteController>().spriteMaterial));
    }

    IEnumerator ActiveEffectChangeBackground(Material _currentMaterial)
    {
        lastEffect.SetActive(false);
        lastEffect = GetEffectMap(currentIndex);
        lastEffect.SetActive(true);
        Renderer[] _effects = lastEffect.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < _effects.Length; i++)
        {
            _effects[i].sortingOrder = -order;
        }
        float _alpha = _currentMaterial.color.a;
        // At speedChange 0.6, an alpha of 1 drops below 0.01 after about 1.65 seconds of scaled
        // time.
        while (_alpha > 0.01f)
        {
            _alpha -= Time.deltaTime * speedChange;
            _currentMaterial.color = new Color(1f, 1f, 1f, _alpha);
            yield return null;
        }
        // Leaves the material opaque white before the old background is destroyed and assets are
        // unloaded.
        _currentMaterial.color = new Color(1f, 1f, 1f, 1);
        Destroy(currentBackground);
        Resources.UnloadUnusedAssets();
        currentBackground = newbackground;
        newbackground = null;
    }

    GameObject GetEffectMap(int index)
    {
        string _pivotNameEffect = "Effect_Map";
        return Camera.main.transform.FindChild(_pivotNameEffect + index.ToString("00")).gameObject;
    }
}
