/*
 * Asset type holding the tip strings that UITipShowController picks from at random.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TipData", menuName = "Data/Tip", order = 2)]
[System.Serializable]
public class TipData : ScriptableObject
{
    public string[] tips;
}
