/*
 * Asset holding a VMAX test mode choice and a device ID list, both hidden in the Inspector.
 */
using UnityEngine;

public enum VMaxTestModeType { Test_Mode_Not_Available = 0, Test_Mode_via_ADVID, Test_Mode_via_ID_FROM_NETWORKS, Test_Mode_via_ID_FOR_ALL_DEVICES };
public class VMaxTestMode : ScriptableObject
{
	[HideInInspector]
	public VMaxTestModeType mode;

	[HideInInspector]
	public string deviceIDFAList;
}
