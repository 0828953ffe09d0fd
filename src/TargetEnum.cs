/*
 * Enumerates five target values, covering height, distance, pan axes and pivot.
 */
using UnityEngine;

public enum TargetEnum
{
	Height,
	Distance,
	PanX,
	PanY,
	Pivot,
	
}
