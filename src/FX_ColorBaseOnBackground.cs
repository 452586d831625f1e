/*
 * Sets the particle start color on each enable from a color list chosen by the background index.
 */
using UnityEngine;

public class FX_ColorBaseOnBackground : MonoBehaviour
{
    public Color[] colors;

    private BackgroundManager backgroundManager;
    private ParticleSystem particleSys;

    private void Awake()
    {
        particleSys = GetComponent<ParticleSystem>();
        backgroundManager = FindObjectOfType<BackgroundManager>();
    }

    private void OnEnable()
    {
        // The index is shifted by one, so CurrentIndex 1 picks colors[0].
        particleSys.startColor = colors[backgroundManager.CurrentIndex - 1];
    }
}
