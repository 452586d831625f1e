/*
 * Mirrors an effect horizontally by setting the x scale to facing on itself and on each listed
 * particle transform; facing -1 flips it.
 */
using UnityEngine;

public class FX_ScalingChild : MonoBehaviour
{
    public Transform[] tranfromParticles;

    public void InitialEffect(float facing = 1)
    {
        transform.localScale = new Vector3(facing, 1, 1);
        for (int i = 0; i < tranfromParticles.Length; i++)
        {
            tranfromParticles[i].localScale = new Vector3(facing, 1, 1);
        }
    }
}
