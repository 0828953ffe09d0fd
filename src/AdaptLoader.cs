/*
 * Sizes the widget to full screen height with a fixed width-to-height ratio.
 */
using UnityEngine;

public class AdaptLoader : MonoBehaviour 
{
	UIWidget widget;
	
	void Awake () 
	{
		widget = GetComponent<UIWidget>();	
		widget.SetDimensions((int)(Screen.height*0.8717949f), Screen.height);
	}
}
