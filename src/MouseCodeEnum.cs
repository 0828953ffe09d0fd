/*
 * Enumerates mouse input codes: none, the scroll wheel, and X and Y.
 */
using UnityEngine;

public enum MouseCodeEnum
{
	None,
	ScrollWheel,
	X,
	Y,
}
